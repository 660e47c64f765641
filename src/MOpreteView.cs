/*
 * Confirmation panel with a confirm button and a close button, both found under "OpreteImg". The
 * constructor sets it up as a level-1 content panel with its prefab path. Init resolves the
 * buttons and InitEvent wires them. Both handlers play the button sound and hide the panel with
 * the same HidePanel call, so confirming and closing end the same way.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class MOpreteView:BasePanelAdapter
    {
        private Button ConfrimBt;
        private Button CloseBt;
        public static string PanelName
        {
            get
            {
                return "PANEL_CONTROLOPRETE_VIEW";
            }
        }
        public MOpreteView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/ControlUI/OpretePanel");
        }
        public override void Init()
        {
            ConfrimBt = GameObjectTool.GetChildUIScript<Button>(Root, "OpreteImg/ConfrimBt");
            CloseBt = GameObjectTool.GetChildUIScript<Button>(Root, "OpreteImg/CloseBt");
        }
        public override void InitEvent()
        {
            base.InitEvent();
            ConfrimBt.onClick.AddListener(OnConfrimBt);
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
        /// Public, unlike the close handler, so it can also be called from outside the panel.
        /// </summary>
        public void OnConfrimBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true); 
        }
        private void OnCloseBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
        }
    }
}
