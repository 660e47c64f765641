/*
 * Confirmation panel of the tool screens. Both of its buttons hide the panel and then dispatch
 * PANEL_TOOLMAIN_OPEN, which returns the user to the tool main list. The button references are
 * found under Root in Init and must exist before InitEvent attaches listeners.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class ToolDeleteView : BasePanelAdapter
    {
        
        private Button ConfirmBt;

        private Button CloseBt;

        public static string PanelName{
            get { return "PANEL_TOOLDELETE_VIEW"; }
        }
        
        public ToolDeleteView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/ToolUI/DeletePanel");
        }

        public override void Init()
        {
            
            ConfirmBt = GameObjectTool.GetChildUIScript<Button>(Root, "Bg/ConfirmBt");
            CloseBt = GameObjectTool.GetChildUIScript<Button>(Root, "Bg/CloseBt");
            
        }
        
        public override void InitEvent()
        {
            base.InitEvent();
            ConfirmBt.onClick.AddListener(OnConfirmBt);
            CloseBt.onClick.AddListener(OnCloseBt);
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Hides first and then opens the main list, in the same order as OnCloseBt, so this panel
        /// is already hidden when the main panel is shown.
        /// </summary>
        private void OnConfirmBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TOOLMAIN_OPEN,null);
        }
        
        private void OnCloseBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TOOLMAIN_OPEN,null);
        }
    }
}
