/*
 * Holds one TCP connection to the server, sends outgoing bytes, and reads incoming bytes on a
 * background thread. Complete messages read from the socket are passed to SocketHelper's receive
 * queue. Requests waiting for a reply are timed by protocol number in static dictionaries. A
 * per-frame check turns a reply that is late by more than 5 seconds into a close, reconnect and
 * re-login. Repeated errors lead to tip panels, and past set counts the user is sent back to the
 * login screen. Connection results are moved to the main thread through GameControl before the
 * stored callbacks run.
 */
using MyopiaControl;
using MyopiaControl.Scripts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    /// <summary>socket连接以及消息发送和接收</summary>
    public class NetSocketHelper
    {
        /// <summary>
        /// Created lazily by GetInstance. The constructor is public, so other instances can still
        /// be made, and each one registers its own update handler.
        /// </summary>
        private static NetSocketHelper socketHelper;

        public static NetSocketHelper GetInstance()
        {
            if (socketHelper == null)
            {
                socketHelper = new NetSocketHelper();
            }
            return socketHelper;
        }

        /// <summary>
        /// Connect stores these callbacks so that ConnectedCallback and the timeout path can reach
        /// them; each call to Connect replaces the previous pair.
        /// </summary>
        private NetSocketHelper.ConnectCallback connectSuccessDelegate;
        private NetSocketHelper.ConnectCallback connectFailedDelegate;

        private Socket mSocket;
        private DataHolder mDataHolder = new DataHolder();
        /// <summary>
        /// Starts true. Connect sets it to false once a connect attempt completes, and Closed sets
        /// it back to true, which ends the receive loop.
        /// </summary>
        private bool isStopReceive = true;
        public delegate void ConnectCallback();

        public enum ReqDelayState
        {
            Nomal = 0,
            Wait = 1,
            Erro = 2,
        }

        /// <summary>
        /// All three dictionaries are static and keyed by protocol number, so only one outstanding
        /// request per protocol is tracked at a time.
        /// </summary>
        private static Dictionary<UInt16, DateTime> mReqDelayTm = new Dictionary<UInt16, DateTime>();
        /// <summary>
        /// Both limits are in seconds and are checked against the stored send time through
        /// Tool.IsOverTm.
        /// </summary>
        private const int REQ_WAIT_OVER_TIME = 3;//秒
        private const int REQ_ERRO_OVER_TIME = 5;//秒

        private static Dictionary<ushort, TcpRequest> mReqCacheDict = new Dictionary<UInt16, TcpRequest>();
        private static Dictionary<ushort, int> mReqCacheRepeatSendTimesDict = new Dictionary<ushort, int>();

        /// <summary>
        /// mErroCount counts reply timeouts that led to a reconnect, the flag records that the
        /// move-closer tip has been shown, and mErroReConnectCount counts failed connect attempts.
        /// </summary>
        private int mErroCount = 0;
        private bool mErroCountNeedMoveArea = false;
        private int mErroReConnectCount = 0;

        public NetSocketHelper()
        {
            mErroCount = 0;
            mErroReConnectCount = 0;
            // Registering here means the timeout check runs on every timer update from the moment
            // an instance exists.
            GlobalFunction.GTimer.AddUpdateHandler(OnUpdate);
        }
        private bool OnUpdate(float arg)
        {
            CheckReqDelayState();

            return false;
        }

        /// <summary>
        /// The first send time and request for a protocol are kept; adding the same key again does
        /// not restart its timer.
        /// </summary>
        public void AddReqDelayTm(UInt16 k, TcpRequest req)
        {
            if (!mReqDelayTm.ContainsKey(k))
            {
                mReqDelayTm.Add(k, DateTime.Now);
            }
            if (!mReqCacheDict.ContainsKey(k))
            {
                mReqCacheDict.Add(k, req);
            }
        }

        /// <summary>
        /// Clears the timer, the cached request and the re-send count for a protocol, for example
        /// when its reply arrives.
        /// </summary>
        public void RemoveReqDelayTm(UInt16 k)
        {
            if (mReqDelayTm.ContainsKey(k))
            {
                mReqDelayTm.Remove(k);
            }

            if (mReqCacheDict.ContainsKey(k))
            {
                mReqCacheDict.Remove(k);
            }

            if (mReqCacheRepeatSendTimesDict.ContainsKey(k))
            {
                mReqCacheRepeatSendTimesDict.Remove(k);
            }
        }

        /// <summary>
        /// Returns null when no request is cached for the key. Otherwise it returns the request and
        /// also drops the key's timer and re-send count.
        /// </summary>
        public TcpRequest GetCacheRequestAndRemove(ushort k)
        {
            TcpRequest value = null;
            if (mReqCacheDict.ContainsKey(k))
            {
                value = mReqCacheDict[k];
                RemoveReqDelayTm(k);
            }

            return value;
        }

        /// <summary>
        /// Re-sends every cached request, each at most 3 times per protocol, and then empties the
        /// cache.
        /// </summary>
        public void DealCacheRequest()
        {
            Logger.Log(string.Format("DealCacheRequest mReqCacheDict:{0}", mReqCacheDict.Count));
            var list = new XList<UInt16>();
            foreach (var kvp in mReqCacheDict)
            {
                Logger.Log(string.Format("DealCacheRequest kvp.Key:{0}", kvp.Key));
                var req = kvp.Value;

                // After the loop, NetConfig's TCP index is at least the highest index among the
                // cached requests.
                if (req.TcpIndex > NetConfig.TCPIndex)
                {
                    NetConfig.SetTCPIndex(req.TcpIndex);
                }

                //只重发3次
                var p = req.GetProtocol();
                // The re-send count is keyed by protocol, which is also the cache key. A request is
                // sent only while its count is 1 to 3.
                if (mReqCacheRepeatSendTimesDict.ContainsKey(p))
                {
                    mReqCacheRepeatSendTimesDict[p]++;
                }
                else
                {
                    mReqCacheRepeatSendTimesDict.Add(p, 1);
                }
                if (mReqCacheRepeatSendTimesDict[p] <= 3)
                {
                    req.Send();
                }

                // Keys are collected here and removed after the loop, because the dictionary
                // cannot be changed while it is being enumerated.
                list.Add(kvp.Key);
            }

            //remove
            list.ForEach(k =>
            {
                // The count outlives the re-sent request until it passes 3, so the limit holds across
                // reconnects.
                int times = mReqCacheRepeatSendTimesDict[k];
                RemoveReqDelayTm(k);
                // For example, a count of 3 means the request was sent and the count is put back
                // as 3. A count of 4 means it was not sent, and the count stays removed, so that
                // protocol starts again from 1.
                if (times <= 3)
                {
                    mReqCacheRepeatSendTimesDict[k] = times;
                }
            });
        }

        /// <summary>
        /// Looks at the pending send times until it finds the first one over a limit: more than 5
        /// seconds gives Erro, and more than 3 seconds gives Wait. Only Erro leads to any action
        /// below.
        /// </summary>
        private void CheckReqDelayState()
        {
            var state = ReqDelayState.Nomal;
            ushort errProtocol = 0;
            foreach (var kvp in mReqDelayTm)
            {
                var tm = kvp.Value;
                if (Tool.IsOverTm(tm, REQ_ERRO_OVER_TIME))
                {
                    state = ReqDelayState.Erro;
                    errProtocol = kvp.Key;
                    Logger.LogError(string.Format("CheckReqDelayState Error protocol:{0} no back", errProtocol));
                    break;
                }
                else if (Tool.IsOverTm(tm, REQ_WAIT_OVER_TIME))
                {
                    state = ReqDelayState.Wait;
                    errProtocol = kvp.Key;
                    break;
                }
            }

            if (state == ReqDelayState.Erro)
            {
                if (UIPanelManager.IsOpen("PANEL_TIP_VIEW"))
                {
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_CLOSE", null);
                }
                // All timers are cleared so that the same late replies do not trigger again on the
                // next frame. The cached request objects stay in place.
                mReqDelayTm.Clear();

                // Escalation by mErroCount: at 0 to 3 it increments and reconnects at once. At 4,
                // the first time, a tip is shown and the reconnect waits for confirmation. From 5
                // to 7 it increments and reconnects. At 8 or more, a tip sends the user back to
                // login, which resets the count.
                if (mErroCount >= 8)
                {
                    var content = string.Format("系统检测到您的网络出现多次异常波动，请适当靠近网络信号更好的区域并重新登录{0}", errProtocol);
                    var param = TipPanelParam.Get().Init("提示", content, "确定", () =>
                    {
                        PreReLogin();

                        Logger.Log("ReConnectAndLogin 2");
                        ReConnectAndLogin();
                    });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                }
                else if (mErroCount >= 4 && !mErroCountNeedMoveArea)
                {
                    // The flag keeps this tip from being shown again until PreReLogin clears it.
                    mErroCountNeedMoveArea = true;
                    string content = "系统检测到您的网络出现多次异常波动，请适当靠近网络信号更好的区域";
                    var param = TipPanelParam.Get().Init("提示", content, "确定", () =>
                    {
                        mErroCount++;

                        Logger.Log("ReConnectAndLogin 3");
                        ReConnectAndLogin();
                    });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                }
                else
                {
                    mErroCount++;

                    Logger.Log("ReConnectAndLogin 3");
                    ReConnectAndLogin();
                }
            }
        }

        /// <summary>如果异常，掉线，则重连一定次数后还不能重连,提示玩家进行相对应的处理</summary>
        private void ReConnectAndLogin()
        {
            // Closes any current socket and connects again to the host and port in the local
            // version config.
            Logger.Log("ReConnectAndLogin");
            Closed();
            Connect(VersionCtr.Instance.LocalVersionConfig.Config.Host, VersionCtr.Instance.LocalVersionConfig.Config.Port, () =>
            {
                // On success, logs in again with the stored account, password and device info.
                new REQ_cmd_login_req(UserManager.Account, UserManager.Password, Tool.GetDeviceInfo()).Send();
            },
             () =>
             {
                 // This counter goes up on every failed attempt and is reset only when it reaches
                 // 5, at which point the user is offered a return to login.
                 mErroReConnectCount++;
                 if (mErroReConnectCount >= 5)
                 {
                     mErroReConnectCount = 0;
                     string content = "系统检测到您的网络出现多次异常波动，请适当优化网络环境并重新登录";
                     var param = TipPanelParam.Get().Init("提示", content, "确定", () =>
                     {
                         PreReLogin();
                     });
                     PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                 }
                 else
                 {
                     // Retries after 0.5 seconds through the global timer, so the attempts form a
                     // chain rather than a loop.
                     GlobalFunction.GTimer.SetTimeout((f) =>
                     {
                         Logger.Log("ReConnectAndLogin 1");
                         ReConnectAndLogin();
                     }, 0.5f);
                 }
             });
        }

        /// <summary>预处理登录</summary>
        private void PreReLogin()
        {
            // Closes the common panel and destroys all panels, then opens login and reports update
            // result 0, which makes LoginLogic start Bluetooth again and activate its view.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CONTROLCOMMON_CLOSE", null);
            UIPanelManager.DestroyAllPanel();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOGIN_VIEW_OPEN", null);
            PanelEventsCenter.sNotifier.DispatchCmdInt("CHECK_UPDATE_COMPLETE", 0);

            // Resets the timeout escalation so that the next series of timeouts starts again from
            // 0.
            mErroCountNeedMoveArea = false;
            mErroCount = 0;
        }

        /// <summary>
        /// Blocks the caller for up to 5 seconds while the connection is made. The callbacks run
        /// later on the main thread, except for the early return below, which calls the success
        /// callback directly.
        /// </summary>
        public void Connect(string serverIp, int serverPort, NetSocketHelper.ConnectCallback connectCallback, NetSocketHelper.ConnectCallback connectFailedCallback)
        {
            connectSuccessDelegate = connectCallback;
            connectFailedDelegate = connectFailedCallback;

            Logger.Log(string.Format("Connect serverIp:{0},serverPort:{1}", serverIp, serverPort));

            if (isConnect())
            {
                Logger.Log("Connect Had isConnect return");
                connectCallback();
                return;
            }


            // IPAddress.Parse accepts only a numeric address; a host name throws FormatException.
            mSocket = new Socket(AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, ProtocolType.Tcp);
            IPEndPoint ipe = new IPEndPoint(IPAddress.Parse(serverIp), serverPort);

            IAsyncResult asyncConnect = mSocket.BeginConnect(ipe, new AsyncCallback(ConnectedCallback), mSocket);
            // A true result means only that the attempt finished. A refused connection also starts
            // the receive thread, which then sees that the socket is not connected and closes it,
            // while ConnectedCallback reports the failure.
            bool success = asyncConnect.AsyncWaitHandle.WaitOne(5000, true);

            if (!success)
            {
                Closed();
                if (connectFailedDelegate != null)
                {
                    GameControl.Instance.AddActionToMainThread(() =>
                    {
                        connectFailedDelegate();
                    });
                }
            }
            else
            {
                // The flag is cleared before the thread starts; otherwise the receive loop would
                // exit at once.
                isStopReceive = false;
                Logger.Log("isStopReceive = false");
                Thread th = new Thread(ReceiveSocket);
                th.IsBackground = true;
                th.Start();
            }
        }

        private void ConnectedCallback(IAsyncResult asyncConnect)
        {
            var socket = asyncConnect.AsyncState as Socket;
            // Results from a socket that is no longer current are ignored. After a timeout, Closed
            // sets mSocket to null, so a late completion of that attempt is dropped and the
            // failure is reported only once.
            if (socket == null || socket != mSocket)
            {
                return;
            }
            if (!socket.Connected)
            {
                if (connectFailedDelegate != null)
                {
                    GameControl.Instance.AddActionToMainThread(() =>
                    {
                        connectFailedDelegate();
                    });
                }
            }
            else
            {
                if (connectSuccessDelegate != null)
                {
                    GameControl.Instance.AddActionToMainThread(() =>
                    {
                        connectSuccessDelegate();
                    });
                }
            }
        }

        /// <summary>循环接收网络数据</summary>
        private void ReceiveSocket()
        {
            // Runs on a background thread. It resets the buffer, then reads chunks and passes on
            // each complete message until the stop flag is set or the socket closes.
            this.mDataHolder.Reset();
            while (!isStopReceive)
            {
                if (!mSocket.Connected)
                {
                    mSocket.Close();
                    Logger.LogError("!mSocket.Connected socket close");
                    break;
                }
                if (isStopReceive)
                {
                    break;
                }
                try
                {
                    // The Poll timeout is in microseconds, so each pass waits at most 1 ms for
                    // data.
                    if (this.mSocket.Poll(1000, SelectMode.SelectRead))
                    {
                        byte[] array = new byte[2048];
                        int num = this.mSocket.Receive(array);
                        // Receive returns 0 when the remote side has closed the connection.
                        if (num <= 0)
                        {
                            this.mSocket.Close();
                            Logger.LogError("ReceiveSocket i<=0 socket close");
                            break;
                        }
                        // Chunks are appended to the buffer, so a message split across several
                        // reads is joined before it is delivered.
                        this.mDataHolder.PushData(array, num);
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError(string.Format("Failed to clientSocket error.{0},isStopReceive:{1}", ex, isStopReceive));
                    // An error during receive starts a reconnect on this background thread, unless
                    // Closed has already stopped the loop.
                    if (!isStopReceive)
                    {
                        Logger.LogError("before ClosedWithReConnect ReceiveSocket Exception");
                        Logger.Log("ReConnectAndLogin 4");
                        ReConnectAndLogin();
                    }
                    else
                    {
                        Logger.LogError("已经暂停接受了，也就是说已经有地方调用了Close了。这里不用再调用了");
                    }
                    break;
                }
                // One chunk can hold several messages, so complete ones are handed on and removed
                // from the front of the buffer until none is left.
                while (this.mDataHolder.IsFinished())
                {
                    if (isStopReceive)
                    {
                        break;
                    }
                    //socket接收到的数据，如果是完整的话都会放到mDataHolder.mRecvData里
                    SocketHelper.Instance.AddToReceiveQueue(this.mDataHolder.mRecvData);
                    this.mDataHolder.RemoveFromHead();
                }
            }
        }

        /// <summary>socket关闭</summary>
        public void Closed()
        {
            Logger.Log("isStopReceive = true because Closed socket close");
            // The flag is set first so that the receive loop stops before the socket goes away.
            isStopReceive = true;
            try
            {
                if (isConnect())
                {
                    mSocket.Shutdown(SocketShutdown.Both);
                    mSocket.Blocking = false;
                    mSocket.Close();
                }

                // The field is set to null even when the socket was not connected, so a later
                // Connect always creates a new socket.
                mSocket = null;
            }
            catch (Exception e)
            {
                Logger.LogError("Closed Exception:" + e.Message);
            }
        }

        /// <summary>是否连接</summary>
        public bool isConnect()
        {
            try
            {
                // Socket.Connected reflects only the last operation, so a zero-byte send is made
                // to test the link; a SocketException from it returns false.
                bool check = mSocket != null && mSocket.Connected;
                if (check)
                {
                    mSocket.Send(new Byte[0]);
                }

                return check;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void SendMessage(byte[] data)
        {
            // Null or empty data is only logged and nothing is sent.
            if (data == null || data.Length == 0)
            {
                Logger.LogError("SendMessage data==null || data.Length <= 0");
                return;
            }
            Logger.Log(string.Format("==> {0} bytes", data.Length));
            // When there is no connection, the data is dropped and a reconnect with a new login
            // starts instead.
            if (!isConnect())
            {
                Logger.LogError("SendMessage isConnect==false return not send data");
                Logger.LogError("before ClosedWithReConnect SendMessage");
                Logger.Log("ReConnectAndLogin 5");
                ReConnectAndLogin();
                return;
            }
            try
            {
                SocketError errorCode;

                IAsyncResult asyncSend = this.mSocket.BeginSend(data, 0, data.Length, SocketFlags.None, out errorCode, new AsyncCallback((IAsyncResult asyncConnect) =>
                {
                    Logger.Log("send success");
                }), this.mSocket);

                Logger.Log(string.Format("SocketError errorCode:{0}", (int)errorCode));
                // Waits up to 5 seconds for the send to finish; if it does not, the socket is
                // closed without starting a reconnect here.
                bool success = asyncSend.AsyncWaitHandle.WaitOne(5000, true);
                if (!success)
                {
                    Logger.LogError("asyncSend.AsyncWaitHandle.WaitOne success==false closed");
                    Closed();
                }
            }
            catch (Exception e)
            {
                Logger.LogError("send error : " + e);
            }
        }
    }
}
