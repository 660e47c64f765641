/*
 * Panel for renaming a paired Bluetooth device. It is shown with a BluetoothDeviceSelfNameData
 * parameter and reads a new name from its input field. On confirm it sends the rename request,
 * stores the local self name and asks the tool main list to refresh. Init must run before
 * InitEvent, because the listeners are attached to the buttons that Init looks up under Root.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class ToolChangeNameView:BasePanelAdapter
    {    
        private Button ConfirmBt;

        private Button CloseBt;

        private InputField NameInput;
        
        /// <summary>
        /// Device being renamed, taken from the show parameters; null when the panel was shown
        /// without one or with another type.
        /// </summary>
        private BluetoothDeviceSelfNameData mParam;

        public static string PanelName
        {
            get { return "PANEL_TOOLCHANGENAME_VIEW"; }
        }

        public ToolChangeNameView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/ToolUI/ChangeNamePanel");
        }

        public override void Init()
        {
            ConfirmBt = GameObjectTool.GetChildUIScript<Button>(Root, "Bg/ConfirmBt");
            CloseBt = GameObjectTool.GetChildUIScript<Button>(Root, "Bg/CloseBt");
            NameInput = GameObjectTool.GetChildUIScript<InputField>(Root,
                "NameInput");
        }
        
        public override void InitEvent()
        {
            base.InitEvent();
            ConfirmBt.onClick.AddListener(OnConfirmBt);
            CloseBt.onClick.AddListener(OnCloseBt);
        }
        
        public override void OnShow()
        {
            base.OnShow();
            if (m_params!=null)
            {
                mParam = m_params as BluetoothDeviceSelfNameData;
            }
            else
            {
                mParam = null;
            }

            // The input is cleared on every show so that text typed for a previous device does not
            // carry over.
            NameInput.text = "";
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

        private void OnConfirmBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            string nameText = NameInput.text;
            // Empty or whitespace-only text, such as three spaces, fails IsNullOrWhiteSpace and
            // shows a tip instead of renaming; the panel stays open.
            if (nameText==""||string.IsNullOrEmpty(nameText)||string.IsNullOrWhiteSpace(nameText))
            {
                TipPanelParam tipParam = TipPanelParam.Get().Init("提示","名字不能为空","确认", (() => { }));
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, tipParam);
                return;
            }
            if (mParam!=null)
            {
                // The request carries the typed name as is, while the local paired-device record
                // gets it with an LX prefix, so typing Room1 stores LXRoom1.
                new REQ_cmd_req_bt_change_devicename(mParam.Mac,nameText).Send();
                TSingleton<BluetoothDataManager>.Instance.ChangePairedDeviceSelfName(mParam.Mac,"LX"+nameText);
                // PANEL_TOOLMAIN_REFRESH makes ToolMainLogic redraw the device list, so the new
                // self name shows at once.
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TOOLMAIN_REFRESH,null);
                UIPanelManager.HidePanel(this,true);
            }
            else
            {
                // Without device data there is nothing to rename; the panel is hidden only after
                // the tip is confirmed.
                TipPanelParam tipParam = TipPanelParam.Get().Init("提示","数据异常","确认", (() =>
                {
                    UIPanelManager.HidePanel(this,true);
                }));
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, tipParam);
            }
        }
        
        private void OnCloseBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
        }
    }
}
