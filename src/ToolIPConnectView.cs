/*
 * IP connection panel of the tool screens. Its Bluetooth button switches to the Bluetooth connect
 * panel and its back button returns to the tool main list. Each does this by hiding this panel
 * before dispatching the open event of the next panel. Controls are found under Root in Init and
 * must be resolved before InitEvent wires the click listeners.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class ToolIPConnectView : BasePanelAdapter
    {
        
        private Button BtBt;

        private Button BackBt;

        private InputField IpInput;

        private Button ConnectBt;
        
        public static string PanelName{
            get { return "PANEL_TOOLIPCONNECT_VIEW"; }
        }
        
        public ToolIPConnectView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/ToolUI/IPConnectPanel");
        }

        public override void Init()
        {
            
            BtBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/BtBt");
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
            IpInput = GameObjectTool.GetChildUIScript<InputField>(Root,"WhiteBgImg/IpInput/Input");
            ConnectBt = GameObjectTool.GetChildUIScript<Button>(Root,"WhiteBgImg/ConnectBt");
        }
        
        public override void InitEvent()
        {
            base.InitEvent();
            BtBt.onClick.AddListener(OnBtBt);
            BackBt.onClick.AddListener(OnBackBt);
            ConnectBt.onClick.AddListener(OnConnectBt);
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
        
        private void OnConnectBt()
        {
            SourceManager.Instance.PlayButtonAudio();
        }

        /// <summary>
        /// Hiding before dispatching PANEL_TOOLBTCONNECT_OPEN means this panel is already hidden
        /// when the Bluetooth connect panel is opened.
        /// </summary>
        private void OnBtBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TOOLBTCONNECT_OPEN,null);
        }
        
        /// <summary>
        /// Back leads to PANEL_TOOLMAIN_OPEN, the list of paired devices.
        /// </summary>
        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TOOLMAIN_OPEN,null);
        }
        
    }
}
