/*
 * Coordinates Bluetooth for the app: it drives the native AndroidBluetooth wrapper, feeds scan and
 * connection callbacks into BluetoothDataManager, and answers device protocol messages registered
 * on InnerNetBridge. InitBluetooth must run before any other method, because it creates the native
 * wrapper and the manager that the rest dereference. Native calls are wrapped so that an exception
 * becomes a failure tip panel and a false result instead of propagating. Protocol handlers reply
 * to heartbeats and confirmations, start APK transfers when a device needs updating, and resume
 * checks or training for a cached player after a reconnect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static MyopiaControl.Scripts.GlobalFunction;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class Bluetooth : TSingleton<Bluetooth>
    {
        /// <summary>
        /// Guards InitBluetooth. It is set before the native Init runs, so a later call returns
        /// true even if that first native call threw.
        /// </summary>
        private bool mHadInit = false;
        private AndroidBluetooth mAndroidBluetooth;
        private BluetoothDataManager mManaer;

        private float mTempTime;

        /// <summary>
        /// Last heartbeat time per device MAC, written by OnReceiveHeart.
        /// </summary>
        private XDictionary<string, DateTime> mDeviceRspHeartDateTimeDict;

        public bool InitBluetooth()
        {
            // Repeated calls return early without registering handlers again, so each E_NetCmd
            // handler is registered only once.
            if (mHadInit)
            {
                Logger.Log("InitBluetooth had init");
                return true;
            }

            mHadInit = true;
            mAndroidBluetooth = new AndroidBluetooth();
            mManaer = TSingleton<BluetoothDataManager>.Instance;
            mManaer.Init();
            mDeviceRspHeartDateTimeDict = new XDictionary<string, DateTime>();
            // Each handler casts resp.model to the model type for its command, so a command code
            // must stay paired with the handler that expects that model.
            SQSingleton< InnerNetBridge >.Instance.Regist(E_NetCmd.E_15000, OnConnectedConfirmed);
            SQSingleton< InnerNetBridge >.Instance.Regist(E_NetCmd.E_15006, OnChangeConnectedDeviceState);
            SQSingleton< InnerNetBridge >.Instance.Regist(E_NetCmd.E_15012, OnChangeConnectedDeviceGameType);
            SQSingleton< InnerNetBridge >.Instance.Regist(E_NetCmd.E_15008, OnNeedUpdate);
            SQSingleton< InnerNetBridge >.Instance.Regist(E_NetCmd.E_15009, OnUpdateAPKErrorCrc32);
            SQSingleton< InnerNetBridge >.Instance.Regist(E_NetCmd.E_15011, OnReceiveOverUpdateAPK);
            SQSingleton< InnerNetBridge >.Instance.Regist(E_NetCmd.E_19998, OnReceiveHeart);
            SQSingleton< InnerNetBridge >.Instance.Regist(E_NetCmd.E_19999, OnReceiveSerialError);
            SQSingleton< InnerNetBridge >.Instance.Regist(E_NetCmd.E_15026, OnReceiveAPKOver);
            SQSingleton< InnerNetBridge >.Instance.Regist(E_NetCmd.E_15027, OnReceiveOhterInfo);
            SQSingleton< InnerNetBridge >.Instance.Regist(E_NetCmd.E_15028, OnReceiveBLog);
            SQSingleton< InnerNetBridge >.Instance.Regist(E_NetCmd.E_15029, OnReceiveBMotorError);
             
            try
            {
                bool rs  = mAndroidBluetooth.Init();
                // Scheduled only if the native Init doesn't throw. GTimer is advanced from
                // GameLogic.Update, which drives the repeated discoverability check.
                GTimer.InvokeRepeating(ti => { AutoCheckDiscoverable(); }, 10, int.MaxValue);
                return rs;
            }
            catch (Exception e)
            {
                // Any exception, for instance from the Java call, is shown in a failure tip, and
                // the method then returns false.
                Error(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// Prompts only when the device is not discoverable and no device is connected; confirming
        /// the prompt calls SetDiscoverableTimeout. Exceptions that reach this method are logged
        /// rather than shown in a tip.
        /// </summary>
        private void AutoCheckDiscoverable()
        {
            try
            {
                Logger.Log("InvokeRepeating CheckDiscoverable");
                bool isvisible = CheckDiscoverable();
                Logger.Log($"InvokeRepeating CheckDiscoverable isVisible:{isvisible},{mManaer.BluetoothConnectedDeviceDataDict.Count}");
                if (!isvisible && mManaer.BluetoothConnectedDeviceDataDict.Count <= 0)
                {
                    // The tip asks whether to make the device visible so that other devices can
                    // connect to it more easily.
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN"
                        , TipPanelParam.Get().Init("提示", "系统检测到您的蓝牙不可见，是否启用蓝牙可见性以便其他设备更容易连接您的设备？", "确定", () =>
                        {
                            SetDiscoverableTimeout();
                        }));
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }
        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Order: base cleanup runs first, then each connected MAC is disconnected, then the data
        /// manager and finally the native side are disposed. The ?. guards cover a Dispose that
        /// runs before InitBluetooth has created the manager.
        /// </summary>
        public override void Dispose()
        {
            Logger.Log("Bluetooth Dispose");
            base.Dispose();
            XDictionary<string, BluetoothConnectedDeviceData> dict = mManaer?.BluetoothConnectedDeviceDataDict;
            if (dict != null)
            {
                foreach (KeyValuePair<string, BluetoothConnectedDeviceData> pair in dict)
                {
                    Disconnect(pair.Key);
                }
            }

            mManaer?.Dispose();
            DisposeAndroidNative();
        }

        /// <summary>
        /// Each native wrapper method below follows one pattern: a bridge exception becomes a
        /// failure tip and a false return. A false result can therefore mean either a Java-side
        /// false or an exception.
        /// </summary>
        public bool IsConnected(string mac)
        {
            Logger.Log("Bluetooth IsConnected mac:" + mac);
            try
            {
                return mAndroidBluetooth.IsConnected(mac);
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }

            return false;
        }

        public void DisposeAndroidNative()
        {
            Logger.Log("Bluetooth DisposeAndroidNative");
            try
            {
                mAndroidBluetooth.DisposeAndroidNative();
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }
        }

        public bool ScanNearbyDevices()
        {
            // InitDiscoveryCache runs before StartDiscovery, ahead of the ScanedDevice callbacks
            // that this scan triggers.
            mManaer.InitDiscoveryCache();

            try
            {
                return mAndroidBluetooth.StartDiscovery();
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }

            return false;
        }

        public bool PairingDevice(string mac)
        {
            try
            {
                return mAndroidBluetooth.Pairing(mac);
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }

            return false;
        }


        /// <summary>
        /// Used by Dispose for every connected MAC; it calls the Java StopByMac method.
        /// </summary>
        public bool Disconnect(string mac)
        {
            try
            {
                return mAndroidBluetooth.Disconnect(mac);
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }
            return false;
        }

        public bool SendBluetoothData(string mac, byte[] buffer)
        {
            try
            {
                return mAndroidBluetooth.SendBluetoothData(mac, buffer);
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }

            return false;
        }

        public bool SendFileByMacToDevice(string mac, string filePath)
        {
            try
            {
                return mAndroidBluetooth.SendFileByMacToDevice(mac, filePath);
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }

            return false;
        }


        public void SendProgress(string mac, long cur, long total)
        {
            mManaer.SetUpdateProgress(mac, cur, total);
        }

        public bool CheckDiscoverable()
        {
            try
            {
                return mAndroidBluetooth.CheckDiscoverable();
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }

            return false;
        }

        public bool SetDiscoverableTimeout()
        {
            try
            {
                return mAndroidBluetooth.SetDiscoverableTimeout();
            }
            catch (Exception e)
            {
                Error(e.ToString());
            }

            return false;
        }

        /// <summary>
        /// ScanedDevice through ReceivedData, and SendProgress above, are entered from
        /// AndroidBluetoothListener's queued actions rather than directly from Java.
        /// </summary>
        public void ScanedDevice(string name, string mac, int rssi, int status)
        {
            Logger.Log($"ScanedDevice name:{name},mac:{mac},rssi:{rssi}.status:{status}");
            BluetoothDeviceData data = new BluetoothDeviceData(mac, name, rssi, status);
            mManaer.AddBluetoothFoundDeviceData(data);
        }

        public void SendFileOver(string mac)
        {
            VSingleton< GameControl >.Instance.SendFileOver(mac);
        }

        /// <summary>
        /// Only raises BLUETOOTH_SCANEDOVER; the found devices were already stored one at a time by
        /// ScanedDevice.
        /// </summary>
        public void ScanedOver()
        {
            Bluetooth_Event.sNotifier.DispatchCmd("BLUETOOTH_SCANEDOVER");
        }

        public void ConnectedMe(string name, string mac)
        {
            SourceManager.Instance.PlayConnectSuceed();
            // A newly connected device starts with 0 and state CONNECTED. Its data is added before
            // BLUETOOTH_CONNECTEDME fires, so listeners can already find it.
            BluetoothConnectedDeviceData data = new BluetoothConnectedDeviceData(mac, name, 0,BLUETOOTH_DEVICE_STATE.CONNECTED);
            mManaer.AddBluetoothConnectedData(data);
            Bluetooth_Event.sNotifier.DispatchCmd("BLUETOOTH_CONNECTEDME");
        }

        public void DisconnectedMe(string mac)
        {
            // Removal is left to the manager's RemoveBluetoothConnectedDataWhile; no event is
            // raised here.
            mManaer.RemoveBluetoothConnectedDataWhile(mac);
        }

        public void ReceivedData(string mac, byte[] data)
        {
            Logger.Log("ReceivedData mac:" + mac);
            mManaer.DispatachReceiveData(mac, data);
        }

        /// <summary>
        /// Shows a failure tip with an exit button. The optional callback is passed to the tip as
        /// its action.
        /// </summary>
        private void Error(string content, Action callback = null)
        {
            TipPanelParam param = TipPanelParam.Get().Init("失败", content, "退出", callback);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
        }

        /// <summary>
        /// Sends the MAC from the device's confirmation back in a confirmation request.
        /// </summary>
        private void OnConnectedConfirmed(Resp resp)
        {
            REQ_cmd_req_bt_connected_confirmed req = new REQ_cmd_req_bt_connected_confirmed(
                (resp.model as Model_cmd_resp_bt_connected_confirmed).Mac);
            req.Send();
        }

        private void OnChangeConnectedDeviceState(Resp resp)
        {
            Model_cmd_resp_bt_running_state model = resp.model as Model_cmd_resp_bt_running_state;
            // The raw State number is cast straight to BLUETOOTH_DEVICE_STATE.
            mManaer.ChangeConnectedDeviceState(model.Mac, (BLUETOOTH_DEVICE_STATE) model.State);
        }

        private void OnChangeConnectedDeviceGameType(Resp resp)
        {
            Model_cmd_resp_bt_change_gametype model = resp.model as Model_cmd_resp_bt_change_gametype;
            mManaer.ChangeConnectedDeviceGameType(model.Mac, model.GameType, model.GameId);
            BluetoothConnectedDeviceData deviceData = mManaer.GetBluetoothConnectedData(model.Mac);
            // Skips the prompt for unknown devices and for the device whose training view is
            // already open.
            if (deviceData != null && !SQSingleton<SubGameDataManager>.Instance.CurOpenTrainViewMac.Equals(model.Mac))
            {
                // Only GameType 6 triggers the assistance prompt. Any open training panel is
                // closed first, so the chosen device's panel can open.
                if (model.GameType == 6)
                {
                    if (UIPanelManager.IsOpen("PANEL_TRAINING_VIEW"))
                    {
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TRAINING_CLOSE");
                    }

                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                        TipPanelParam.Get().Init("提示",
                            "当前机器" + TSingleton<BluetoothDataManager>.Instance.GetBluetoothDeviceName(model.Mac) + "需要您的协助,是否前往?",
                            "是",
                            "否",
                            () =>
                            {
                                // Training opens only if the device still has a player unit when
                                // the user answers yes.
                                if (deviceData.HadPlayerUnit())
                                {
                                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TRAINING_OPEN", deviceData);
                                }
                            },
                            () => { }));
                }
            }
        }

        private void OnNeedUpdate(Resp resp)
        {
            Model_cmd_resp_bt_is_need_update model = resp.model as Model_cmd_resp_bt_is_need_update;
            (ushort,string) deviceVersionInfo = VersionCtr.Instance.IsNeedUpdate(model.Version);
            REQ_cmd_req_bt_is_need_update req= new REQ_cmd_req_bt_is_need_update(model.Mac,deviceVersionInfo.Item1,deviceVersionInfo.Item2);
            req.Send();
            if (deviceVersionInfo.Item1 == 1)
            {
                // The file path comes from VersionCtr.GetAPKBPath, and the file is sent through
                // GameControl.
                VSingleton< GameControl >.Instance.SendFileBegin(model.Mac, VersionCtr.Instance.GetAPKBPath());
            }
            else
            {
                // The cached player id for this MAC is stored on the device first, then reset to 0
                // below wherever nothing can be resumed.
                uint pid=CacheUtil.GetPidByMac(model.Mac);
                mManaer.UpdateConnectedDeviceDataPid(model.Mac,pid);
                // Trace: pid 0 only logs. A pid whose player is missing, or whose player has no
                // TrainPlan while SvrCheckState isn't 1, is reset to 0.
                if (pid > 0)
                {
                    PlayerUnit player = UserManager.GetPlayerUnit(pid);
                    // SvrCheckState 1 resumes a check: it begins directly if check parameters are
                    // already held, and otherwise they are requested for the reconnection.
                    if (player!=null && player.SvrCheckState == 1)
                    { 
                        Logger.Log("缓存记录，有需要重新设置的重连数据");
                        if (SQSingleton< SubGameCheckDataManager >.Instance.HadCheckParam(pid))
                        {
                            //可以走一般人的检查过程,这种情况不应该出现！
                            SQSingleton< SubGame >.Instance.BeginCheck(model.Mac,pid);
                        }
                        else
                        {
                            SQSingleton< SubGameCheckDataManager >.Instance.ReconnectRequestCheckData(pid);
                        }
                    }
                    else if( player!=null)
                    {
                        Logger.Log("缓存记录，有需要重新设置的重连数据");
                        // With a TrainPlan, training restarts on this device.
                        if (player.TrainPlan != null)
                        {
                            //可以走临时训练了。
                            SQSingleton< SubGame >.Instance.BeginTraining(model.Mac);
                        }
                        else
                        {
                            mManaer.UpdateConnectedDeviceDataPid(model.Mac,0);
                        }
                    }
                    else
                    {
                        mManaer.UpdateConnectedDeviceDataPid(model.Mac,0);
                        Logger.Log("没有训练数据，直接设置pid==0，并且没有训练残留");
                    }
                }
                else
                {
                    Logger.Log($"mac:{ model.Mac}没有需要断线重连的情况。pid:{pid}");
                }
               
            }
        }

        private void OnUpdateAPKErrorCrc32(Resp resp)
        {
            Model_cmd_resp_bt_update_apk_errorcrc32 model = resp.model as Model_cmd_resp_bt_update_apk_errorcrc32;
            // A CRC32 error report restarts the full APK transfer to that device.
            VSingleton< GameControl >.Instance.SendFileBegin(model.Mac, VersionCtr.Instance.GetAPKBPath());
        }

        private void OnReceiveOverUpdateAPK(Resp resp)
        {
            Model_cmd_resp_bt_confirm_update_apk model = resp.model as Model_cmd_resp_bt_confirm_update_apk;
            // The update confirmation hands the MAC to GameControl.ReceiveAPKOver.
            VSingleton< GameControl >.Instance.ReceiveAPKOver(model.Mac);
        }

        private void OnReceiveHeart(Resp resp)
        {
            Model_cmd_resp_bt_heart model = resp.model as Model_cmd_resp_bt_heart;
            REQ_cmd_req_bt_heart req = new REQ_cmd_req_bt_heart(model.Mac);
            // The reply goes out before the timestamp is recorded. Repeated heartbeats overwrite
            // the MAC's entry instead of adding a duplicate key.
            req.Send();
            if (mDeviceRspHeartDateTimeDict.ContainsKey(model.Mac))
            {
                mDeviceRspHeartDateTimeDict[model.Mac] = DateTime.Now;
            }
            else
            {
                mDeviceRspHeartDateTimeDict.Add(model.Mac, DateTime.Now);
            }
        }

        private void OnReceiveSerialError(Resp resp)
        {
            Model_cmd_resp_bt_serial_error model = resp.model as Model_cmd_resp_bt_serial_error;
            Logger.LogError("串口数据异常" + model.ErrorMsg);
            // The tip adds a request to contact customer service after the serial error text.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                TipPanelParam.Get().Init("提示",
                    "串口数据异常" + model.ErrorMsg + ",请联系客服人员",
                    "确定", () => { }));
        }

        private void OnReceiveAPKOver(Resp resp)
        {
            Model_cmd_resp_bt_b_receive_over model = resp.model as Model_cmd_resp_bt_b_receive_over;
            // Completion of the receive on the device side is forwarded to GameControl.RealEndAPK.
            VSingleton< GameControl >.Instance.RealEndAPK(model.Mac);
        }

        private void OnReceiveOhterInfo(Resp resp)
        {
            Model_cmd_resp_bt_sys_b_other_info model = resp.model as Model_cmd_resp_bt_sys_b_other_info;
            mManaer?.DispatachReceiveOtherInfo(model);
        }

        private void OnReceiveBLog(Resp resp)
        {
            Model_cmd_resp_bt_sys_b_log model = resp.model as Model_cmd_resp_bt_sys_b_log;
            // Level 0 logs normally, 1 logs as an error, and any other level logs as an error
            // tagged with its number; for example, level 3 gives [R_B_3].
            switch (model.LogLevel)
            {
                case 0:
                    Logger.Log("[R_B_L]:" +model.Mac +",Log:"+ model.LogContent);
                    break;
                case 1:
                    Logger.LogError("[R_B_E]:" +model.Mac +",Log:"+ model.LogContent);
                    break;
                default:
                    Logger.LogError($"[R_B_{model.LogLevel}]:{model.Mac},Log:{model.LogContent}");
                    break;
            }
        }

        private void OnReceiveBMotorError(Resp resp)
        {
            Model_cmd_resp_bt_motor_error model = resp.model as Model_cmd_resp_bt_motor_error;
            // Motor errors are only logged, not shown to the user.
            Logger.LogError($"Receive B:{model.Mac},Log:{model.ErrorCode}");
        }
    }
}
