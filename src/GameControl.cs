/*
 * Runs queued callbacks on Unity's main thread, shows server text messages in a tip panel, and
 * drives an APK update over Bluetooth for each device MAC. Other threads hand work to
 * AddActionToMainThread, and Update runs it one action per frame. SendFileBegin announces the file
 * and starts the transfer after the user confirms. SendFileOver waits 20 seconds and then
 * RealEndAPK sends an end request carrying a CRC32. That request is resent every 2 seconds until
 * ReceiveAPKOver or OnReceiveOverUpdateAPK cancels the timer for that MAC. The server-message
 * handler is registered only by Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class GameControl : VSingleton<GameControl>
    {
        /// <summary>
        /// Carries a device's MAC and CRC32 through the timer's objValue, so the repeat callback
        /// can resend the same end request without other state.
        /// </summary>
        private class UpdateAPKEndInfo
        {
            public string MAC
            {
                get;
                private set;
            }

            public string CRC32
            {
                get;
                private set;
            }

            public UpdateAPKEndInfo(string mac, string crc32)
            {
                MAC = mac;
                CRC32 = crc32;
            }
        }
        private XList<UpdateBData> mTempToRemoveList = new XList<UpdateBData>();
        /// <summary>
        /// FIFO queue shared between threads; every read and write of its contents happens under a
        /// lock on the list itself.
        /// </summary>
        private List<Action> mActionList = new List<Action>();

        /// <summary>
        /// Written only under the list lock, but Update reads it without the lock as a cheap first
        /// check.
        /// </summary>
        private bool mIsHadAction = false;         //主线程是否有任务
                                                   //使用mac为键的TimeoutInfo存储字典，解决在TimeoutInfo未结束时会替换的问题
        private XDictionary<string, TimeoutInfo> mMacWithTimeoutInfoDict = new XDictionary<string, TimeoutInfo>();

        /// <summary>
        /// Holds at most one running coroutine per key (a MAC here); UIStartCoroutine replaces an
        /// existing one.
        /// </summary>
        XDictionary<string, Coroutine> mCoroutineDict = new XDictionary<string, Coroutine>();

        /// <summary>
        /// Drops any queued actions and forgets tracked per-MAC timers before registering the
        /// server-message handler.
        /// </summary>
        public void Init()
        {
            mActionList = new List<Action>();
            mIsHadAction = false;

            mMacWithTimeoutInfoDict = new XDictionary<string, TimeoutInfo>();
            InitEvent();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public void AppQuit()
        {
            // Closes the logger before the application quits.
            LoggerTool.Close();
            Application.Quit();
        }

        /// <summary>
        /// 添加主线程执行回调
        /// </summary>
        /// <param name="action"></param>
        public void AddActionToMainThread(Action action)
        {
            // The flag is recomputed under the same lock as the Add; just after an Add it is
            // always true.
            lock (mActionList)
            {
                mActionList.Add(action);
                mIsHadAction = mActionList.Count > 0;
            }
        }
        
        /// <summary>
        /// Drains the queue oldest first, one action per frame: with three actions queued, they run
        /// on three successive frames. Because the outer check skips the lock, an action added
        /// during that check is picked up on the next frame.
        /// </summary>
        void Update()
        {
            //执行主线程中线程添加委托
            if (mIsHadAction && mActionList.Count > 0)
            {
                // The action is taken off the list under the lock before it runs, so one that
                // throws does not run again and does not hold up the ones queued after it.
                Action action;
                lock (mActionList)
                {
                    action = mActionList[0];
                    mActionList.RemoveAt(0);
                    mIsHadAction = mActionList.Count > 0;
                }
                // The action runs after the lock is released, so other threads can keep enqueueing
                // while it executes.
                action.Invoke();

                Logger.Log(string.Format("mIsHadAction:{0}", mIsHadAction));
            }
        }

        void InitEvent()
        {
            InnerNetBridge.Instance.Regist(NetProtocols.cmd_msg_sent, OnServerMsg);
        }

        void OnServerMsg(Resp resp)
        {
            // The confirm callback does nothing more; the dialog only shows the message text from
            // the response model.
            var modelData =  resp.model as Model_cmd_msg_sent;
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get()
                    .Init("提示", modelData.msg, "确定", () =>
                    {
                        return;
                    }));
        }

        /// <summary>
        /// 接收完成更新APK
        /// </summary>
        /// <param name="resp"></param>
        void OnReceiveOverUpdateAPK(Resp resp)
        {
            // Does what ReceiveAPKOver does, but takes the MAC from the confirm-update response
            // model instead of a parameter.
            var CfmModel = resp.model as Model_cmd_resp_bt_confirm_update_apk;

            //停止检查超时
            TimeoutInfo outTimeInfo;
            if (mMacWithTimeoutInfoDict.TryGetValue(CfmModel.Mac, out outTimeInfo))
            {
                GlobalFunction.GTimer.DelTimeout(outTimeInfo);
                mMacWithTimeoutInfoDict.Remove(CfmModel.Mac);
            }
        }

        /// <summary>
        /// Sends the begin request with the file name and byte length, then plays a prompt sound
        /// and shows a tip. The Bluetooth transfer starts only after the tip's confirm button is
        /// pressed, and then 3 seconds later.
        /// </summary>
        public void SendFileBegin(string mac, string filePath)
        {
            var crc32 = CRC32Tool.GetFileCRC32(filePath);
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                byte[] bytes = new byte[fs.Length];
                fs.Read(bytes, 0, (int)fs.Length);
                
                new REQ_cmd_req_bt_update_apk_begin(mac, Path.GetFileName(filePath), (ulong)fs.Length).Send();
                fs.Close();
                SourceManager.Instance.PlayWillBeUpdate();
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get()
                    .Init("提示", "请将平板设备放置在需要更新的训练端设备的后盖上，开始更新。在更新过程中，请尽量避免进行其他操作。", "确认", () =>
                {
                    // Started directly rather than through UIStartCoroutine, so this wait is not
                    // keyed by MAC and UIStopCoroutine cannot stop it.
                    var obj = StartCoroutine(DelayBeginSendAPK(mac, filePath));
                    return;
                }));
            }
        }

        /// <summary>
        /// A second call for the same MAC cancels the earlier wait, so the 20 seconds count from
        /// the latest call.
        /// </summary>
        public void SendFileOver(string mac)
        {
            // One end timer per MAC, so each device's own end stops only its own timer.
            UIStartCoroutine(mac, DelayEndSendAPK(mac));
        }

        /// <summary>
        /// Cancels the end-request repeat for this MAC; if no timer is tracked for it, nothing
        /// happens.
        /// </summary>
        public void ReceiveAPKOver(string mac)
        {
            //停止检查超时
            TimeoutInfo outTimeInfo;
            if (mMacWithTimeoutInfoDict.TryGetValue(mac, out outTimeInfo))
            {
                GlobalFunction.GTimer.DelTimeout(outTimeInfo);
                mMacWithTimeoutInfoDict.Remove(mac);
            }
        }

        private IEnumerator DelayBeginSendAPK(string mac, string filePath)
        {
            yield return new WaitForSeconds(3f);
            Bluetooth.Instance.SendFileByMacToDevice(mac, filePath);
        }

        private IEnumerator DelayEndSendAPK(string mac)
        {
            yield return new WaitForSeconds(20f);
            RealEndAPK(mac);
        }

        /// <summary>
        /// Arms the repeat timer, then sends the first end request. The CRC32 comes from the file
        /// at the path VersionCtr returns.
        /// </summary>
        public void RealEndAPK(string mac)
        {
            //文件传送结束，发送CRC32
            var bpackAPKCRC32 = CRC32Tool.GetFileCRC32(VersionCtr.Instance.GetAPKBPath());
            AddToMacWithTimeoutInfoDict(mac, bpackAPKCRC32);

            new REQ_cmd_req_bt_update_apk_end(mac, bpackAPKCRC32).Send();

            // When reached from DelayEndSendAPK, this removes the entry for the coroutine that is
            // finishing. When RealEndAPK is called directly, it cancels a pending 20-second wait,
            // so the end is not sent twice.
            UIStopCoroutine(mac);
        }

        /// <summary>
        /// Keeps exactly one 2-second timer per MAC. A new timer is created first, and any existing
        /// one is deleted and replaced.
        /// </summary>
        void AddToMacWithTimeoutInfoDict(string mac, string crc32)
        {
            var outTimeInfo = GlobalFunction.GTimer.SetTimeout(DelayConfirmReceiveAPKOver, 2f, new UpdateAPKEndInfo(mac, crc32));
            if (mMacWithTimeoutInfoDict.ContainsKey(mac))
            {
                GlobalFunction.GTimer.DelTimeout(mMacWithTimeoutInfoDict[mac]);
                mMacWithTimeoutInfoDict[mac] = outTimeInfo;
            }
            else
            {
                mMacWithTimeoutInfoDict.Add(mac, outTimeInfo);
            }
        }

        /// <summary>
        /// Re-arms before resending, so an end sent at 0 s repeats at 2, 4, 6 s and so on, until a
        /// receive-over for that MAC removes the timer.
        /// </summary>
        private void DelayConfirmReceiveAPKOver(TimeoutInfo obj)
        {
            UpdateAPKEndInfo updateInfo = obj.objValue as UpdateAPKEndInfo;
            AddToMacWithTimeoutInfoDict(updateInfo.MAC, updateInfo.CRC32);
            new REQ_cmd_req_bt_update_apk_end(updateInfo.MAC, updateInfo.CRC32).Send();
        }

        /// <summary>
        /// Stopping and removing an existing entry before Add keeps the key unique in the
        /// dictionary.
        /// </summary>
        public void UIStartCoroutine(string key, IEnumerator routine)
        {
            if (mCoroutineDict.ContainsKey(key))
            {
                UIStopCoroutine(key);
            }
            var rou = StartCoroutine(routine);
            mCoroutineDict.Add(key, rou);
        }

        /// <summary>
        /// Unknown keys are ignored; a null coroutine entry is removed without calling
        /// StopCoroutine.
        /// </summary>
        public void UIStopCoroutine(string key)
        {
            Coroutine co;
            if (mCoroutineDict.TryGetValue(key, out co))
            {
                if (co != null)
                    StopCoroutine(co);
                mCoroutineDict.Remove(key);
            }
        }
    }
}
