/*
 * Controls the tool main panel that lists paired Bluetooth devices. Open and close events show or
 * hide it, and a refresh event or a device-rename response from the network bridge redraws it. The
 * open and close handlers are registered in Init and removed in Remove. The refresh and rename
 * handlers belong to InitEvent and RemoveEvent, and each pair must stay matched.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class ToolMainLogic : BasePanelLogic
    {
        private ToolMainView mToolMainView;

        public ToolMainLogic()
            : base(E_LogicName.ToolMainLogic)
        { }

        public static E_LogicSceneType LogicType
        { 
            get { return E_LogicSceneType.Hall; }
        }
        
        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, ToolMainView.PanelName);
            mToolMainView = mView as ToolMainView;
        }

        /// <summary>
        /// 初始化基础方法，全局只调用一次
        /// </summary>
        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_TOOLMAIN_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_TOOLMAIN_CLOSE, OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_TOOLMAIN_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_TOOLMAIN_CLOSE, OnClose);
        }
        public override void InitEvent()
        {
            base.InitEvent();
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_TOOLMAIN_REFRESH, OnRefresh);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_resp_bt_change_devicename, OnBtNameChanged);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_TOOLMAIN_REFRESH, OnRefresh);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_resp_bt_change_devicename, OnBtNameChanged);
        }

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView, true);
        }

        private void OnRefresh(ref EventArguments e)
        {
            // Refresh is skipped until the panel has been shown once; ToolChangeNameView
            // dispatches this event after a rename.
            if (mView!=null)
            {
                (mView as ToolMainView).RefreshView();
            }
        }

        /// <summary>
        /// 响应改名推送
        /// </summary>
        /// <param name="resp"></param>
        private void OnBtNameChanged(Resp resp)
        {
            // The new name from the response is written into the data manager first, so that
            // RefreshView, which rereads PairedCahceDict, shows it.
            Model_cmd_resp_bt_change_devicename model = resp.model as Model_cmd_resp_bt_change_devicename;
            TSingleton<BluetoothDataManager>.Instance.ChangePairedBluetoothName(model.Mac,model.Name);
            if (mView!=null)
            {
                (mView as ToolMainView).RefreshView();
            }
        }
    }
}
