using System;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Scenes a panel logic belongs to, as bit flags. None matches nothing and All matches every
    /// scene (UILogicController.IsNeedCreate).
    /// </summary>
    [Flags]
    public enum E_LogicSceneType
    {
        None = 0,
        Hall = 1,
        All = ~0,
    }
}
