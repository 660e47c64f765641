/*
 * Holds a view-type code and a player, both set only by the constructor.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class UserParamViewMod
    {
        public int ShowType { get; private set; } //int表示界面类型
        public PlayerUnit Player { get; private set; }

        public UserParamViewMod(int typ, PlayerUnit p)
        {
            ShowType = typ;
            Player = p;
        }

        public bool IsAddUserParamView()
        {
            // Only type 0 counts as the add view.
            return ShowType == 0;
        }
    }
}
