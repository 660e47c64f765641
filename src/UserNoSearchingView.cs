/*
 * Shows a no-search-result panel whose close and confirm buttons do the same thing: play the click
 * sound, hide this panel and reopen the add-user panel with a null parameter.
 */
using UnityEngine.UI;
namespace MyopiaControl.Scripts
{
    public class UserNoSearchingView : BasePanelAdapter
    {
        public static string PanelName => "PANEL_USERNOSEARCHING_VIEW";

        Button CloseBt;
        Button ConfirmBt;

        public UserNoSearchingView()
        {
            this.panelType = EPanelType.Content;
            this.panelLevel = 1;

            SetPanelPrefabPath("UI/UserManager/NoSearchingPanel");
        }

        public override void Init()
        {
            CloseBt=GameObjectTool.GetChildUIScript<Button>(Root, "Bg/CloseBt");
            ConfirmBt = GameObjectTool.GetChildUIScript<Button>(Root, "Bg/ConfirmBt");
        }

        public override void InitEvent()
        {
            base.InitEvent();
            CloseBt.onClick.AddListener(OnCloseBt);
            ConfirmBt.onClick.AddListener(OnConfirmBt);
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
        }

        // 释放
        public override void Dispose()
        {
            base.Dispose();
        }


        private void OnCloseBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Hides this panel before dispatching the open command, so the add-user panel does not
            // appear while this one is still showing.
            UIPanelManager.HidePanel(this, true);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERADDPARAME_OPEN", null);
        }

        private void OnConfirmBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERADDPARAME_OPEN", null);
        }
    }
}
