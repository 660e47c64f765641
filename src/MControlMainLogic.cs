/*
 * Opens and closes the control main view and keeps it redrawn. Init registers the open and close
 * handlers; InitEvent turns on updates and subscribes a refresh handler to Bluetooth connect and
 * disconnect events, a panel refresh event and several device replies, and RemoveEvent removes
 * that same set. On open, each connected device's Mac is mapped to a Pid from the cache and
 * written back to the device data. Players that are missing, or that lack a train plan, are
 * requested from the server, and their info replies then trigger a further request or a redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
namespace MyopiaControl.Scripts
{
    public class MControlMainLogic : BasePanelLogic
    {
        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }

        private MControlMainView mMControlMainView;
        private ControlBaseParame mParam;

        public MControlMainLogic() : base(E_LogicName.MControlMainLogic)
        {

        }

        public override void Active()
        {
            base.Active();
            // The view is shown with the mParam that OnOpen stored, so OnOpen must set mParam
            // before it calls Active.
            mView = UIPanelManager.ShowPanel(this, UI_PANEL_NAME.PANEL_USERCONTROL_VIEW, mParam);
            mMControlMainView = mView as MControlMainView;
        }


        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_USERCONTROL_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_USERCONTROL_CLOSE, OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            // Updates are turned on here and off in RemoveEvent, alongside the subscriptions.
            base.SetIsNeedUpdate(true);
            Bluetooth_Event.sNotifier.Regist(Bluetooth_Event.BLUETOOTH_ONE_BLUETOOTH_CONNECTED, OnRefreshConnectedDevice);
            Bluetooth_Event.sNotifier.Regist(Bluetooth_Event.BLUETOOTH_ONE_BLUETOOTH_DISCONNECTED, OnRefreshConnectedDevice);
            Bluetooth_Event.sNotifier.Regist(Bluetooth_Event.BLUETOOTH_ONE_BLUETOOTH_DISCONNECTED_WHILE, OnRefreshConnectedDevice);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_USERMAIN_REFRESH, OnRefreshConnectedDevice);

            //state消息修复这个界面上设备的状态
            SQSingleton<InnerNetBridge>.Instance.Regist((int)SubGameEvent.GAME_STATE_CMD, OnRefreshConnectedDevice);
            SQSingleton<InnerNetBridge>.Instance.Regist((int)SubGameEvent.CMD_RESP_CHANGE_UP_PARAM, OnRefreshConnectedDevice);
            SQSingleton<InnerNetBridge>.Instance.Regist((int)SubGameEvent.CMD_RESP_PARAM_CUR, OnRefreshConnectedDevice);
            SQSingleton<InnerNetBridge>.Instance.Regist((int)SubGameEvent.GAMEE_NTERCAPACITY, OnRefreshConnectedDevice);
            SQSingleton<InnerNetBridge>.Instance.Regist((int)SubGameEvent.GAME_STATE_LIVE, OnRefreshConnectedDevice);

            SQSingleton<InnerNetBridge>.Instance.Remove((int)SQJProtocol.CMD_RESP_PEOPLEINFO_SUC, OnPeopelInfoSuc);
            SQSingleton<InnerNetBridge>.Instance.Regist((int)SQJProtocol.CMD_RESP_PEOPLETRAIN_UPDATE, OnPeopleTrainInfoOver);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            base.SetIsNeedUpdate(false);
            Bluetooth_Event.sNotifier.Remove(Bluetooth_Event.BLUETOOTH_ONE_BLUETOOTH_CONNECTED, OnRefreshConnectedDevice);
            Bluetooth_Event.sNotifier.Remove(Bluetooth_Event.BLUETOOTH_ONE_BLUETOOTH_DISCONNECTED, OnRefreshConnectedDevice);
            Bluetooth_Event.sNotifier.Remove(Bluetooth_Event.BLUETOOTH_ONE_BLUETOOTH_DISCONNECTED_WHILE, OnRefreshConnectedDevice);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_USERMAIN_REFRESH, OnRefreshConnectedDevice);
            SQSingleton<InnerNetBridge>.Instance.Remove((int)SubGameEvent.GAME_STATE_CMD, OnRefreshConnectedDevice);
            SQSingleton<InnerNetBridge>.Instance.Remove((int)SubGameEvent.CMD_RESP_CHANGE_UP_PARAM, OnRefreshConnectedDevice);
            SQSingleton<InnerNetBridge>.Instance.Remove((int)SubGameEvent.CMD_RESP_PARAM_CUR, OnRefreshConnectedDevice);
            SQSingleton<InnerNetBridge>.Instance.Remove((int)SubGameEvent.GAMEE_NTERCAPACITY, OnRefreshConnectedDevice);
            SQSingleton<InnerNetBridge>.Instance.Remove((int)SubGameEvent.GAME_STATE_LIVE, OnRefreshConnectedDevice);
            SQSingleton<InnerNetBridge>.Instance.Remove((int)SQJProtocol.CMD_RESP_PEOPLEINFO_SUC, OnPeopelInfoSuc);
            SQSingleton<InnerNetBridge>.Instance.Remove((int)SQJProtocol.CMD_RESP_PEOPLETRAIN_UPDATE, OnPeopleTrainInfoOver);
        }

        private void OnRefreshConnectedDevice(ref EventArguments ea)
        {
            mMControlMainView.RefreshView();
        }

        /// <summary>
        /// A GAME_STATE_CMD reply whose running state is 3 is skipped; every other reply routed
        /// here redraws the view.
        /// </summary>
        void OnRefreshConnectedDevice(Resp resp)
        {
            if (resp.GetProtocol() == (int)SubGameEvent.GAME_STATE_CMD)
            {
                Model_cmd_resp_bt_running_state mod = resp.model as Model_cmd_resp_bt_running_state;
                if (mod.State == 3)
                {
                    return;
                }
            }

            mMControlMainView.RefreshView();
        }


        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_USERCONTROL_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_USERCONTROL_CLOSE, OnClose);
        }

        private void OnOpen(ref EventArguments e)
        {
            if (e.param != null)
            {
                // A param that is not a ControlBaseParame also leaves mParam null, because the as
                // cast returns null.
                mParam = e.param as ControlBaseParame;
            }
            else
            {
                mParam = null;
            }
            Active();

            uint pid = 0;
            PlayerUnit player = null;
            foreach (string key in BluetoothDataManager.Instance.BluetoothConnectedDeviceDataDict.GetMap().Keys)
            {
                // Each connected Mac is resolved to a Pid, and that Pid is written into the device
                // data even when it is 0. OnPauseBt uses the same value 0 to unbind.
                pid = CacheUtil.GetPidByMac(key);//db
                BluetoothDataManager.Instance.UpdateConnectedDeviceDataPid(key, pid);
                if (pid > 0)
                {
                    player = UserManager.GetPlayerUnit(pid);
                    // A player missing from UserManager, or one without a TrainPlan, triggers both
                    // an info request and a train-info request. A loaded player only redraws, so
                    // the view can be redrawn once for each loaded device.
                    if (player == null)
                    {
                        var req = new REQ_cmd_peopleinfo_req(pid);
                        req.Send();//载入用户
                        var req2 = new REQ_cmd_peopletraininfo_req(pid);
                        req2.Send();//载入用户
                    }
                    else if (player.ToWorking == 2)//筛查
                    {

                        mMControlMainView.RefreshView();
                    }
                    else if (player.TrainPlan == null) //没有训练数据
                    {
                        var req = new REQ_cmd_peopleinfo_req(pid);
                        req.Send();//载入用户
                        var req2 = new REQ_cmd_peopletraininfo_req(pid);
                        req2.Send();//载入用户
                    }
                    else
                    {
                        mMControlMainView.RefreshView();

                    }
                }
            }
        }
        private void OnPeopelInfoSuc(Resp resp)
        {
            // The reply's peopleid must already be in PlayerDic; otherwise a data error tip opens.
            uint pid = (resp.model as Model_cmd_peopleinfo_suc).peopleid;
            PlayerUnit player;
            if (UserManager.PlayerDic.ContainsKey(pid))
            {
                player = UserManager.PlayerDic[pid];
                if (player.ToWorking == 2)
                {
                    mMControlMainView.RefreshView();
                }
                else if (player.TrainPlan == null)
                {
                    // A player without a TrainPlan gets a train-info request, and the redraw waits
                    // for OnPeopleTrainInfoOver.
                    var req2 = new REQ_cmd_peopletraininfo_req(player.Pid);
                    req2.Send();//载入用户
                }
                else
                {
                    mMControlMainView.RefreshView();
                }
            }
            else
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "数据异常", "确认", () =>
               {
               });
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
                return;
            }
        }

        private void OnPeopleTrainInfoOver(Resp resp)
        {
            // The train-info reply redraws only when its Pid is known; the player looked up here
            // is not used further.
            uint pid = (resp.model as Model_cmd_peopletraininfo_over).peopleid;
            if (UserManager.PlayerDic.ContainsKey(pid))
            {
                PlayerUnit player = UserManager.PlayerDic[pid];
                mMControlMainView.RefreshView();
            }
            else
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "数据异常", "确认", () =>
               {
               });
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
                return;
            }
        }


        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView);
        }

    }

}
