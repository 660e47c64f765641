/*
 * Switches the logic scene by hiding and disposing every UI panel and the UI logic controller,
 * then releasing unused assets, then recording the new scene type and reinitializing the
 * controller for it.
 */
namespace MyopiaControl.Scripts
{
    public class GlobalFunction:SQSingleton<GlobalFunction>
    {
        public static readonly XTimerFloat GTimer = new XTimerFloat();

        public void UnLoadCurSceneAllPanel(E_LogicSceneType curSceneType)
        {
            UIPanelManager.HideAllPanel();
            UILogicController.Instance.Dispose();
            UIPanelManager.Dispose();
            UnityEngine.Resources.UnloadUnusedAssets();
            
            // Must come before Init, which reads the scene type back from GameDataManager.
            GameDataManager.Instance.SetCurSceneType(curSceneType);
            UILogicController.Instance.Init(GameDataManager.Instance.CurSceneType);
        }
    }
}
