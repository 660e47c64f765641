/*
 * Opens the training panel for one connected Bluetooth device and routes events to it. The device
 * data arrives with the open event and is passed to the view. Events that carry a MAC address,
 * such as game info changes and begin confirmations, are forwarded only when the MAC matches the
 * stored device. YSY value changes, other info strings and speech-recognition results from the
 * network bridge are forwarded whenever a view exists. A reconnect event closes the panel. The
 * open and close handlers live in Init and Remove; the rest live in InitEvent and RemoveEvent.
 */
using System;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class TrainingPanelLogic : BasePanelLogic
    {
        /// <summary>
        /// Typed view set in Active; handlers check it for null before forwarding.
        /// </summary>
        private TrainingPanelView mTrainingPanelView;

        /// <summary>
        /// Device of the current training session, taken from the last open event. It is not
        /// cleared on close, so MAC checks keep using it until the next open.
        /// </summary>
        private BluetoothConnectedDeviceData mBluetoothConnectedDeviceData;
        public TrainingPanelLogic()
            : base(E_LogicName.TrainingPanelLogic)
        { }

        public static E_LogicSceneType LogicType
        { 
	        get { return E_LogicSceneType.Hall; }
        }
        
        public override void Active()
        {
            base.Active();
            // The device data goes to the view as its parameter, so OnOpen sets it before calling
            // Active.
            mView = UIPanelManager.ShowPanel(this, "PANEL_TRAINING_VIEW",mBluetoothConnectedDeviceData);
            mTrainingPanelView = mView as TrainingPanelView;
            Logger.Log($"mTrainingPanelView:{mTrainingPanelView}");
        }

        /// <summary>
        /// 初始化基础方法，全局只调用一次
        /// </summary>
        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_TRAINING_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_TRAINING_CLOSE, OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            PanelEventsCenter.sNotifier.Regist(PanelEvents.CHANGE_GAME_SYS_INFO, OnSysGameInfo);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_resp_bt_e_identify_results, OnEIdentifyResults);
            Bluetooth_Event.sNotifier.Regist(Bluetooth_Event.BLUETOOTH_CONNECTEDME, OnReConnectedMe);
            Bluetooth_Event.sNotifier.Regist(Bluetooth_Event.BLUETOOTH_RECEIVE_B_OTHER_INFO, OnReceiveBOtherInfo);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_YSY_VALUE_CHANGE, OnSysYSY);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.RECEIVE_B_BEGIN_CONFIRMED, OnReceiveBeginConfirmed);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.CHANGE_GAME_SYS_INFO, OnSysGameInfo);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_resp_bt_e_identify_results, OnEIdentifyResults);
            Bluetooth_Event.sNotifier.Remove(Bluetooth_Event.BLUETOOTH_CONNECTEDME, OnReConnectedMe);
            Bluetooth_Event.sNotifier.Remove(Bluetooth_Event.BLUETOOTH_RECEIVE_B_OTHER_INFO, OnReceiveBOtherInfo);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_YSY_VALUE_CHANGE, OnSysYSY);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.RECEIVE_B_BEGIN_CONFIRMED, OnReceiveBeginConfirmed);
        }

        /// <summary>
        /// 收到激活回复
        /// </summary>
        /// <param name="ea"></param>
        private void OnReceiveBeginConfirmed(ref EventArguments ea)
        {
            string mac = ea.param as string;
            // Only confirmations for the session's device reach the view; a confirmation for
            // another MAC is dropped.
            if (mBluetoothConnectedDeviceData!=null&&mBluetoothConnectedDeviceData.Mac.Equals(mac)&&mTrainingPanelView!=null)
            {
                mTrainingPanelView.ReceiveBeginConfirmed();
            }
        }
        
        private void OnSysYSY(ref EventArguments ea)
        {
            // The parameter is a FloatValue, converted to float with an explicit cast before it
            // reaches the view.
            float value = (float)(ea.param as FloatValue);
            if (mTrainingPanelView != null)
            {
                mTrainingPanelView.SysYSY(value);
            }
        }
        
        private void OnReConnectedMe(ref EventArguments ea)
        {
            // A reconnect is handled exactly like a close request, which destroys the panel.
            OnClose(ref ea);
        }
        
        private void OnReceiveBOtherInfo(ref EventArguments ea)
        {
            string data = ea.param as string;
            if (mTrainingPanelView!=null)
            {
                mTrainingPanelView.OnReceiveBOtherInfo(data);
            }
        }

        private void OnEIdentifyResults(Resp resp)
        {
            // The recognition model is forwarded without a MAC check.
            Model_cmd_resp_bt_e_identify_results model = resp.model as Model_cmd_resp_bt_e_identify_results;
            if (mTrainingPanelView!=null)
            {
                mTrainingPanelView.SysSpeechRecognize(model);
            }
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_TRAINING_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_TRAINING_CLOSE, OnClose);
        }

        private void OnOpen(ref EventArguments e)
        {
            Logger.Log($"TrainingPanelLogic OnOpen");
            mBluetoothConnectedDeviceData = e.param as BluetoothConnectedDeviceData;
            if (mBluetoothConnectedDeviceData!=null)
            {
                Logger.Log("open training mac:"+mBluetoothConnectedDeviceData.Mac);
            }
            else
            {
                Logger.LogError("PANEL_TRAINING_OPEN no param to BluetoothConnectedDeviceData");
            }
            // Active runs even when the parameter is missing, so the view is then shown with null
            // device data after the error is logged.
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            Logger.Log($"OnClose TrainingPanelLogic {mView!=null}");
            if (mView!=null)
            {
                // The panel is destroyed rather than hidden; the null check skips closes that
                // arrive while no view is stored.
                UIPanelManager.DestroyPanel(mView);
            }
        }

        private void OnSysGameInfo(ref EventArguments ea)
        {
            string mac = ea.param as string;
            // Compares MACs with string equality. With no session device, every game info event
            // takes the else branch and is only logged.
            if (mBluetoothConnectedDeviceData!=null && mBluetoothConnectedDeviceData.Mac==mac)
            {
                Logger.Log($"OnSysGameInfo mBluetoothConnectedDeviceData.Mac:{mBluetoothConnectedDeviceData.Mac},mac:{mac}");
                if (mTrainingPanelView!=null)
                {
                    mTrainingPanelView.SysGameInfo();
                }
                else
                {
                    Logger.LogError("mTrainingPanelView==null");
                }
            }
            else
            {
                Logger.Log($"OnSysGameInfo no paired device mac:{mac}");
                if (mBluetoothConnectedDeviceData!=null)
                {
                    Logger.Log($"OnSysGameInfo no paired device mac:{mac},mBluetoothConnectedDeviceData.Mac:{mBluetoothConnectedDeviceData.Mac}");
                }
            }
        }
    }
}
