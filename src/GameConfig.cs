/*
 * Holds shared static settings and small helpers: numeric ranges and one-byte message codes,
 * option lists built by GameConfig.Init, error-text lookup and TCP result-code handling in Error,
 * event-name constants with their Notifier instances, pooled int and float wrappers, a locking
 * object pool over a growable ring buffer, and an insertion-ordered dictionary. GameConfig.Init
 * must run before its lists are read, since they stay null until then; Error.Init fills lookups
 * that are otherwise empty. FloatValue and IntValue take instances from SQThreadSafePool, which
 * dequeues from XCircleQueue under a lock and builds a new object when the queue yields null.
 * XDictionary keeps a key-to-index map in step with an XList of pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public static class GameConfig
    {

        /// <summary>
        /// Low and high bounds in pairs; none of the code shown here reads them.
        /// </summary>
        public const int PUPIL_TRAIN_TIME_LOW = 1;
        public const int PUPIL_TRAIN_TIME_HIGHT = 30;
        public const int PUPIL_DISTANCE_LOW = 52;
        public const int PUPIL_DISTANCE_HIGHT = 76;
        public const int JAW_DISTANCE_LOW = 84;
        public const int JAW_DISTANCE_HIGHT = 123;
        public const float SERIAL_WAITING_TIME = 10;  //10S串口连接不成功报错


        /// <summary>
        /// DATA_HEART sits apart from the consecutive 0x01 to 0x0D run below, so it never collides
        /// with those codes.
        /// </summary>
        public const int DATA_HEART = 0x58;
        public const int DATA_CONNECTED = 0x01;
        public const int DATA_OPERATION = 0x02;
        public const int DATA_DIRECTION = 0x03;
        public const int DATA_SERIAL_ERROR = 0x04;
        public const int DATA_TRAINING_OVER = 0x05;
        public const int DATA_RECEIVE_TRAINING_OVER = 0x06;
        public const int DATA_SET_SERIAL_OVER = 0x07;
        public const int DATA_OVER_AFTER = 0x08;
        public const int DATA_RESET_GLASS = 0x09;
        public const int DATA_RESET_PD = 0x0A;
        public const int DATA_RESET_JAW_SUPPORT = 0x0B;
        public const int DATA_SETTING = 0x0C;
        public const int DATA_SPEECH_WORD = 0x0D;

      

        /// <summary>
        /// Each list is null until Init assigns it, and the private setters mean only code inside
        /// GameConfig can replace it.
        /// </summary>
        public static List<string> TRAINING_TIME_LIST { get; private set; }
        public static List<string> VISION_CARD_LIST { get; private set; }
        public static List<string> JAW_SUPPORT_LIST { get; private set; }
        public static List<string> PD_LIST { get; private set; }
        public static List<string> GRASS_LEFT_LIST { get; private set; }
        public static List<string> GRASS_RIGHT_LIST { get; private set; }


        


        /// <summary>
        /// Each call builds six new list instances and replaces the old ones, so a caller that kept
        /// a reference to an earlier list still holds the old object.
        /// </summary>
        public static void Init()
        {
            //训练时间
            TRAINING_TIME_LIST = new List<string>(6)
        {
            "5分钟",
            "10分钟",
            "15分钟",
            "20分钟",
            "25分钟",
            "30分钟"
        };

            //视力检测卡
            VISION_CARD_LIST = new List<string>(3)
        {
            "20/30",
            "20/40",
            "20/50"
        };

            // The 101 is only a capacity hint: the loops below leave PD_LIST with 27 entries and
            // JAW_SUPPORT_LIST with 81.
            JAW_SUPPORT_LIST = new List<string>(101);
            PD_LIST = new List<string>(101);
            string tempStr = string.Empty;
            //瞳距
            for (int i = 0; i <= 26; i++)
            {
                // Half steps from 0 to 13; i = 3 gives 1.5 and "1.5mm", while i = 2 gives 1 and
                // "1mm" with no trailing zero. Formatting uses the current culture's decimal
                // separator.
                tempStr = string.Format("{0}mm", i * 0.5f);
                PD_LIST.Add(tempStr);
            }

            for (int i = 0; i <= 80; i++)
            {
                // Same half-step format from 0 to 40, so i = 80 gives "40mm".
                tempStr = string.Format("{0}mm", i * 0.5f);
                JAW_SUPPORT_LIST.Add(tempStr);
            }


            //磨砂镜片
              GRASS_LEFT_LIST = new List<string>(8)
        {
            "遮挡片",
            "偏光片",
            "+1.50D",
            "-1.50D",
            "+2.00D",
            "-2.00D",
            "+2.50D",
            "-2.50D"
        };

              // Same eight entries as GRASS_LEFT_LIST but a separate instance, so changing one
              // list leaves the other unchanged.
              GRASS_RIGHT_LIST = new List<string>(8)
        {
            "遮挡片",
            "偏光片",
            "+1.50D",
            "-1.50D",
            "+2.00D",
            "-2.00D",
            "+2.50D",
            "-2.50D"
        };

        }
    }

    public static class Error
    {
        /// <summary>
        /// Replaces both lookups. Only the NORMAL state gets a code table, so text for any other
        /// state always comes from the fallback format in GetTcpErrorCodeString.
        /// </summary>
        public static void Init()
        {
            mErrorCodeDict = new Dictionary<int, string>();
            mErrorCodeDict.Add(10104, "当前服务不支持");
            mErrorCodeDict.Add(10105, "没有权限,未通过服务端校验");

            mTCPErrorCodeDict = new Dictionary<TCP_CODE_STATE, Dictionary<ushort,string>>();
            Dictionary<ushort, string> dict = new Dictionary<ushort, string>();
            dict.Add(21, "手机号码未注册");
            mTCPErrorCodeDict.Add(TCP_CODE_STATE.NORMAL, dict);
        }

        /// <summary>
        /// A code with no entry still returns text, carrying the number; for example, 999 gives the
        /// generic message with 999 in it.
        /// </summary>
        public static string GetErrorContent(int code)
        {
            string result;
            if (mErrorCodeDict.TryGetValue(code,out result))
            {
                return result;
            }
            else
            {
                return string.Format("错误，错误码{0}", code);
            }
        }



        /// <summary>
        /// Two-level lookup: first by state, then by code within that state. A missing state or a
        /// missing code both fall through to the formatted text, which prints the enum name, so
        /// (RELOGIN, 5) produces "RELOGIN,5" after the prefix.
        /// </summary>
        public static string GetTcpErrorCodeString(TCP_CODE_STATE state, ushort errorCode)
        {
            Dictionary<ushort, string> tcpStateDict;
            if (mTCPErrorCodeDict.TryGetValue(state, out tcpStateDict))
            {
                string result;
                if (tcpStateDict.TryGetValue(errorCode, out result))
                {
                    return result;
                }
            }

            return string.Format("网络异常{0},{1}", state, errorCode);
        }


        /// <summary>
        /// Zero means success and is the only input that returns true. For any other code, the
        /// first set bit among 8, 9 and 10, checked in that order, picks resend, re-login or quit.
        /// Bit 7 (mb) decides whether a tip panel is shown first, with the action deferred to its
        /// confirm callback, or the action runs at once. Code 21 sets none of these bits, so it is
        /// only logged and false is returned.
        /// </summary>
        public static bool DealWithTCPCode(ushort code,ushort protocol)
        {
            if(code == 0)
            {
                return true;
            }

            // The binary form is padded to 16 digits, so code 21 logs as 0000000000010101.
            Logger.LogError(string.Format("DealWithTCPCode protocol:{0},code:{1},{2}", protocol, code, Convert.ToString(code, 2).PadLeft(16, '0')));

            bool mb = GameTool.IsNthBitSet(code,7);
            // Keeps the low seven bits, giving 0 to 127, as the key for the state's text table.
            ushort ec = (ushort)(code & 127);
            if (GameTool.IsNthBitSet(code, 8))
            {
                if(mb)
                {
                    // The lambda captures protocol, so the resend happens only when the user
                    // confirms the panel.
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("错误", GetTcpErrorCodeString(TCP_CODE_STATE.REPEAT_SEND, ec), "确定", () => {
                        //发送
                        SendData(protocol);
                    }));
                }
                else
                {
                    SendData(protocol);
                }
            }
            else if (GameTool.IsNthBitSet(code, 9))
            {
                if(mb)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("错误", GetTcpErrorCodeString(TCP_CODE_STATE.RELOGIN, ec), "确定", () => {
                        //重新登录
                        GoLogin();
                    }));
                }
                else
                {
                    GoLogin();
                }
            }
            else if (GameTool.IsNthBitSet(code, 10))
            {
                if (mb)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("错误", GetTcpErrorCodeString(TCP_CODE_STATE.QUIT_APP, ec), "确定", () => {
                        //关闭程序
                        QuitApp();
                    }));
                }
                else
                {
                    QuitApp();
                }
            }
            else if (mb)
            {
                // With no action bit set, the panel is only informational and its confirm callback
                // does nothing.
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("错误", GetTcpErrorCodeString(TCP_CODE_STATE.NORMAL, ec), "确定", () => {
                }));
            }


            return false;
        }

        /// <summary>
        /// Both fields start as empty dictionaries, so lookups made before Init return the fallback
        /// text instead of throwing.
        /// </summary>
        private static Dictionary<int, string> mErrorCodeDict = new Dictionary<int, string>();
        private static Dictionary<TCP_CODE_STATE, Dictionary<ushort, string>> mTCPErrorCodeDict = new Dictionary<TCP_CODE_STATE, Dictionary<ushort, string>>();


        /// <summary>
        /// Sends the request cached for protocol p, fetched through GetCacheRequestAndRemove; a
        /// null result means nothing is sent.
        /// </summary>
        internal static void SendData(ushort p)
        {
            NetSocketHelper nh = NetSocketHelper.GetInstance();
            var request = nh.GetCacheRequestAndRemove(p);
            if(request != null)
            {
                request.Send();
            }
        }

        /// <summary>
        /// Dispatches three commands in order: open the login view, close the common control panel,
        /// then signal CHECK_UPDATE_COMPLETE with 0.
        /// </summary>
        internal static void GoLogin()
        {
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOGIN_VIEW_OPEN", null);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CONTROLCOMMON_CLOSE", null);
            PanelEventsCenter.sNotifier.DispatchCmdInt("CHECK_UPDATE_COMPLETE", 0);
        }

        internal static void QuitApp()
        {
            VSingleton<GameControl>.Instance.AppQuit();
        }

        /// <summary>
        /// NOME is 0 and has no handling path; the others count up: NORMAL 1, REPEAT_SEND 2,
        /// RELOGIN 3, QUIT_APP 4. DealWithTCPCode picks one per branch.
        /// </summary>
        public enum TCP_CODE_STATE
        {
            NOME = 0,
            NORMAL,      //普通提示
            REPEAT_SEND,//重发
            RELOGIN,//重登录
            QUIT_APP,   //退出程序
        }

    }

    public class Bluetooth_Event
    {
        /// <summary>
        /// Shared Notifier for the Bluetooth events; each constant's value matches its name, so
        /// keys read the same in logs as in code.
        /// </summary>
        public static readonly Notifier sNotifier = new Notifier();
        public const string BLUETOOTH_SCANEDDEVICE = "BLUETOOTH_SCANEDDEVICE";
        public const string BLUETOOTH_SCANEDOVER = "BLUETOOTH_SCANEDOVER";
        public const string BLUETOOTH_CONNECTEDME = "BLUETOOTH_CONNECTEDME";
        public const string BLUETOOTH_RECEIVEDMSG = "BLUETOOTH_RECEIVEDMSG";
        /// <summary>
        /// 一个蓝牙连接上
        /// </summary>
        public const string BLUETOOTH_ONE_BLUETOOTH_CONNECTED = "BLUETOOTH_ONE_BLUETOOTH_CONNECTED";
        /// <summary>
        /// 一个蓝牙断开
        /// </summary>
        public const string BLUETOOTH_ONE_BLUETOOTH_DISCONNECTED = "BLUETOOTH_ONE_BLUETOOTH_DISCONNECTED";
        /// <summary>
        /// 蓝牙断开，但还是让App知道
        /// </summary>
        public const string BLUETOOTH_ONE_BLUETOOTH_DISCONNECTED_WHILE = "BLUETOOTH_ONE_BLUETOOTH_DISCONNECTED_WHILE";
        /// <summary>
        /// 已连接上设备的距离等参数
        /// </summary>
        public const string BLUETOOTH_CONNECTED_DEVICE_PARAMS = "BLUETOOTH_CONNECTED_DEVICE_PARAMS";
        /// <summary>
        /// 接收到B机除了H命令以外的其它命令，如：硬件错误，/n 需要注意：如果需要清除硬件错误提示，需要让B机发"errorclear"（不带引号）
        /// </summary>
        public const string BLUETOOTH_RECEIVE_B_OTHER_INFO = "BLUETOOTH_RECEIVE_B_OTHER_INFO";
    }


    public class E_GameEvent
    {
        /// <summary>
        /// A Notifier instance separate from Bluetooth_Event.sNotifier; a listener has to register
        /// on the same instance that dispatches the event.
        /// </summary>
        public static readonly Notifier sNotifier = new Notifier();
        public const string RECEIVE_DATA_HEART = "RECEIVE_DATA_HEART";
        public const string BLUETOOTH_FAILCONNECTTOSERVER = "BLUETOOTH_FAILCONNECTTOSERVER";//BluetoothBK Event
        /// <summary>选择之后获取连接设备</summary>
        public const string BLUETOOTH_DEVICESELECTED = "BLUETOOTH_DEVICESELECTED";//BluetoothBK Event
        /// <summary>尝试连接回复</summary>
        public const string BLUETOOTH_ATTEMPTCONNECTTOSERVER = "BLUETOOTH_ATTEMPTCONNECTTOSERVER";//BluetoothBK Event
        public const string BLUETOOTH_SERVERSTOPPED = "BLUETOOTH_SERVERSTOPPED";//BluetoothBK Event
        /// <summary>连接设备断开成功回复</summary>
        public const string BLUETOOTH_DEVICEDISCONNECTED = "BLUETOOTH_DEVICEDISCONNECTED";//BluetoothBK Event
        /// <summary>连接设备成功回复</summary>
        public const string BLUETOOTH_DEVICECONNECTED = "BLUETOOTH_DEVICECONNECTED";//BluetoothBK Event
        public const string BLUETOOTH_BTADAPTERDISABLED = "BLUETOOTH_BTADAPTERDISABLED";//BluetoothBK Event
        public const string BLUETOOTH_BTADAPTERENABLED = "BLUETOOTH_BTADAPTERENABLED";//BluetoothBK Event
        public const string BLUETOOTH_RECEIVEDSTRINGMESSAGE = "BLUETOOTH_RECEIVEDSTRINGMESSAGE";//BluetoothBK Event
        public const string BLUETOOTH_SERVERSTARTED = "BLUETOOTH_SERVERSTARTED";//BluetoothBK Event
        /// <summary>搜索设备结束</summary>
        public const string BLUETOOTH_SCANENDED = "BLUETOOTH_SCANENDED";//BluetoothBK Event

        /// <summary>
        /// 蓝牙已连接
        /// </summary>
        public const string BLUETOOTH_DATA_CONNECTED = "BLUETOOTH_DATA_CONNECTED";//BluetoothBK Event
        /// <summary>按钮状态</summary>
        public const string BLUETOOTH_DATA_OPERATION_CALLBACK = "BLUETOOTH_DATA_OPERATION_CALLBACK";//BluetoothBK Event
        /// <summary>按键左，右</summary>
        public const string BLUETOOTH_DATA_DIRECTION_CALLBACK = "BLUETOOTH_DATA_DIRECTION_CALLBACK";//BluetoothBK Event
        /// <summary>训练结束</summary>
        public const string BLUETOOTH_DATA_RECEIVE_TRAINING_OVER_CALLBACK = "BLUETOOTH_DATA_RECEIVE_TRAINING_OVER_CALLBACK";//BluetoothBK Event
        /// <summary>连接累计三次失败</summary>
        public const string BLUETOOTH_DATA_SERIAL_ERROR_CALLBACK = "BLUETOOTH_DATA_SERIAL_ERROR_CALLBACK";//BluetoothBK Event
        /// <summary>发送器械设置数据接收结果</summary>
        public const string BLUETOOTH_DATA_SET_SERIAL_OVER_CALLBACK = "BLUETOOTH_DATA_SET_SERIAL_OVER_CALLBACK";//BluetoothBK Event


        /// <summary>
        /// 重设
        /// </summary>
        public const string BLUETOOTH_DATA_RESET_GLASS = "BLUETOOTH_DATA_RESET_GLASS";//BluetoothBK Event
        public const string BLUETOOTH_DATA_RESET_PD = "BLUETOOTH_DATA_RESET_PD";//BluetoothBK Event
        public const string BLUETOOTH_DATA_RESET_JAW_SUPPORT = "BLUETOOTH_DATA_RESET_JAW_SUPPORT";//BluetoothBK Event

        /// <summary>
        /// 设置
        /// </summary>
        public const string BLUETOOTH_DATA_SETTING_CALLBACK = "BLUETOOTH_DATA_SETTING_CALLBACK";//BluetoothBK Event

        /// <summary>
        /// 语音
        /// </summary>
        public const string BLUETOOTH_DATA_SPEECH_WORD = "BLUETOOTH_DATA_SPEECH_WORD";//BluetoothBK Event

        /// <summary>蓝牙设备连接成功</summary>
        public const string EVENT_DEVICE_CONNECTED = "EVENT_DEVICE_CONNECTED";
        /// <summary>蓝牙设备断开</summary>
        public const string EVENT_DEVICE_DISCONNECTED = "EVENT_DEVICE_DISCONNECTED";
        public const string EVENT_DISCONNECTED_TO_UI = "EVENT_DISCONNECTED_TO_UI";
        /// <summary>设备搜索列表回调</summary>
        public const string EVENT_ONLISTENERSCANDEVICES = "EVENT_ONLISTENERSCANDEVICES";
        /// <summary>自动搜到设备时的回调</summary>
        public const string EVENT_ONSEARCHLISTENER = "EVENT_ONSEARCHLISTENER";
        public const string EVENT_SYS_BLEND_CURRENT_PARAMS = "EVENT_SYS_BLEND_CURRENT_PARAMS";


    }

    /// <summary>
    /// 存储float为一个引用类型，用以参与容器运算。
    /// 用作Dictionary的Key
    /// </summary>
    public class FloatValue : IEquatable<FloatValue>
    {
        /// <summary>
        /// Pool with starting capacity 50 that grows by 10 slots when full; Get takes instances
        /// from it, and returning them goes through sPool.Put.
        /// </summary>
        public static readonly SQThreadSafePool<FloatValue> sPool = new SQThreadSafePool<FloatValue>(50, 10);
        public float value;

        /// <summary>
        /// The instance may be a reused one, so value is overwritten here; anything still holding
        /// that object sees the new number.
        /// </summary>
        public static FloatValue Get(float f)
        {
            FloatValue p = sPool.Get();
            p.value = f;
            return p;
        }

        public static readonly Cmp DefaultCmp = new Cmp();
        public struct Cmp : IEqualityComparer<FloatValue>
        {
            /// <summary>
            /// Delegates to the instance Equals with an epsilon tolerance, so x must not be null.
            /// </summary>
            public bool Equals(FloatValue x, FloatValue y)
            {
                return x.Equals(y);
            }

            public int GetHashCode(FloatValue obj)
            {
                // Values within the epsilon may straddle any bucket edge, so every value shares
                // one hash.
                return 0;
            }
        }

        /// <summary>
        /// Absolute tolerance. 1.000005 and 1.0 differ by about 0.000005 and compare equal, but
        /// near 100000 neighbouring floats are about 0.0078 apart, so there only identical values
        /// match.
        /// </summary>
        private const float kEpsilon = 0.00001F;

        /// <summary>
        /// Takes the absolute difference by sign and compares it to kEpsilon; a null other throws,
        /// because other.value is read.
        /// </summary>
        public bool Equals(FloatValue other)
        {
            float minus = value - other.value;
            return minus > 0f ? minus <= kEpsilon : -minus <= kEpsilon;
        }

        /// <summary>
        /// Lets a FloatValue be used directly where a float is expected; a null reference throws on
        /// conversion.
        /// </summary>
        public static implicit operator float(FloatValue f)
        {
            return f.value;
        }
    }

    /// <summary>
    /// 存储int为一个引用类型，用以参与容器运算。
    /// 用作Dictionary的Key
    /// </summary>
    public class IntValue : IEquatable<IntValue>
    {
        /// <summary>
        /// Same pool settings as FloatValue: 50 slots at first, growing by 10.
        /// </summary>
        public static readonly SQThreadSafePool<IntValue> sPool = new SQThreadSafePool<IntValue>(50, 10);
        public int value;

        /// <summary>
        /// May return a reused instance, whose value is overwritten with i.
        /// </summary>
        public static IntValue Get(int i)
        {
            IntValue p = sPool.Get();
            p.value = i;
            return p;
        }


        public static readonly Cmp DefaultCmp = new Cmp();
        public struct Cmp : IEqualityComparer<IntValue>
        {
            public bool Equals(IntValue x, IntValue y)
            {
                return x.value == y.value;
            }

            /// <summary>
            /// The value itself is the hash, which agrees with the exact equality used in Equals.
            /// </summary>
            public int GetHashCode(IntValue obj)
            {
                return obj.value;
            }
        }

        public bool Equals(IntValue other)
        {
            return value == other.value;
        }

        public static implicit operator int(IntValue i)
        {
            return i.value;
        }
    }

    /// <summary>
    /// Guards the non-thread-safe XCircleQueue with mLock and fills empty reads by creating new
    /// objects. mCapacity is stored but not read again here.
    /// </summary>
    public class SQThreadSafePool<T> : ISQPool where T : class, new()
    {
        private XCircleQueue<T> queue;
        private int mCapacity;
        /// <summary>
        /// Public, so a factory can be assigned after construction; when it is null, Get falls back
        /// to new T().
        /// </summary>
        public Func<T> mCreater;
        private readonly object mLock = new object();

        private SQThreadSafePool()
        {
        }
        public SQThreadSafePool(int capacity, int expandLen) : this(null, capacity, expandLen)
        {
        }

        public SQThreadSafePool(Func<T> aCreater, int capacity, int expandLen)
        {
            this.mCapacity = capacity;
            this.mCreater = aCreater;
            queue = new XCircleQueue<T>(capacity, expandLen);
        }

        /// <summary>
        /// The writing flag brackets EnQueue, so the item goes in as a write; a full queue grows
        /// instead of refusing.
        /// </summary>
        public void Put(T item)
        {
            lock (mLock)
            {
                queue.SetWritingState(true);
                queue.EnQueue(item);
                queue.SetWritingState(false);
            }
        }

        /// <summary>
        /// Clearing the reading flag also copies the queue's temporary tail into its read tail.
        /// Creating a new object happens after the lock is released, so the factory never runs
        /// while holding mLock.
        /// </summary>
        public T Get()
        {
            T res;
            lock (mLock)
            {
                queue.SetReadingState(true);
                res = queue.DeQueue();
                queue.SetReadingState(false);
            }
            if (res == null)
            {
                if (mCreater != null)
                {
                    res = mCreater();
                }
                else
                {
                    res = new T();
                }
            }
            return res;
        }

        public void MakeReserveItems(int count)
        {
            MakeReserveItems(count, false);
        }

        public void MakeReserveItems(int count, bool aIsForceCreate)
        {
            if (!aIsForceCreate)
            {
                count -= queue.GetCount();
            }
        }

        public void PutX(object item)
        {
            // `as T` yields null for an object of another type; such a null is stored and later
            // comes out of Get as a freshly created instance, because Get treats null as empty.
            Put(item as T);
        }

        public object GetX()
        {
            return Get();
        }

        public void Clear()
        {
        }
    }

    /// <summary>
    /// Ring buffer where mHeadIndex points at the last slot consumed and items sit in (head, tail].
    /// One slot always stays empty, so capacity N holds at most N-1 items before growing. Readers
    /// stop at mTailIndex, while writers advance mTempTailIndex, which is copied to mTailIndex when
    /// reading ends.
    /// </summary>
    public class XCircleQueue<T> where T : class
    {
        readonly int ExpandCapacityDefaultLen;
        private T[] mList;
        private int mCapacity;
        private int mHeadIndex;
        private int mTailIndex;
        /// <summary>
        /// Write position, ahead of or equal to mTailIndex; GetCount and the full check use it,
        /// while PDeQueue reads only up to mTailIndex.
        /// </summary>
        private int mTempTailIndex;

        /// <summary>
        /// 如果为true,则使用临时mTempTailIndex。
        /// 否则tailIndex与tempTailIndex可能会存在不同步的问题，
        /// 会造成取数据的时候没办法判断读取范围。
        /// </summary>
        private bool mIsWriting;
        /// <summary>
        /// 用于通知是否从外部调用。
        /// 防止连续读取时，headIndex无法正确更新的问题。
        /// 能够判断的情况如下：
        /// 1.如果是在外部调用的读取，那么队列只要存入就能读取。
        /// 2.如果不是从外部调用，则只有队列停止写入的时候才可以正确读取到数据。
        /// </summary>
        private bool mIsReading;

        /// <summary>
        /// Capacity minus one: the last valid index, and also the most items the buffer holds.
        /// </summary>
        private int mMaxDataCount;

        /// <summary>
        /// Set while ExpandCapacity runs, so DeQueue then takes the obj lock.
        /// </summary>
        private bool mIsExpandCapacity;

        private object obj = new object();

        /// <summary>
        /// capacity must be at least 1, since a zero-length array fails on the first store, and
        /// expandLen must be positive for growth to add room.
        /// </summary>
        public XCircleQueue(int capacity, int expandLen)
        {
            mList = new T[capacity];
            mCapacity = capacity;

            mHeadIndex = mTailIndex = mTempTailIndex = 0;

            mIsWriting = mIsReading = false;
            mMaxDataCount = mCapacity - 1;
            ExpandCapacityDefaultLen = expandLen;
        }

        private XCircleQueue()
        {
        }

        /// <summary>
        /// 设置写入状态
        /// </summary>
        /// <param name="state"></param>
        public void SetWritingState(bool state)
        {
            mIsWriting = state;
        }
        /// <summary>
        /// 设置读取状态
        /// </summary>
        /// <param name="state"></param>
        public void SetReadingState(bool state)
        {
            // Leaving the reading state copies mTempTailIndex to mTailIndex, so items written
            // during the read become visible to the next read.
            mIsReading = state;

            if (!mIsReading)
            {
                mTailIndex = mTempTailIndex;
            }
        }

        public void Clear()
        {
        }

        /// <summary>
        /// 队列是否为空
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // Empty only when both tails equal the head, so items written but not yet published
            // count as present.
            return mHeadIndex == mTailIndex && mHeadIndex == mTempTailIndex;
        }

        /// <summary>
        /// 获取队列中元素数量
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            // For N = 5 with head 3 and temp tail 1, the items sit at 4, 0 and 1; the wrapped
            // formula gives 4 - 3 + 1 + 1 = 3.
            if (mTempTailIndex >= mHeadIndex)
            {
                return mTempTailIndex - mHeadIndex;
            }
            else
            {
                return mMaxDataCount - mHeadIndex + mTempTailIndex + 1;
            }
        }

        /// <summary>
        /// 入队列
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool EnQueue(T item)
        {
            // Growth comes before NextIndex, so the next slot is computed against the enlarged
            // capacity.
            if (!CheckCanEnQueue())
            {
                ExpandCapacity();
            }

            int i = NextIndex(mTempTailIndex);

            // Outside a read, the item is published at once by moving both tails.
            if (!mIsReading)
            {
                mList[i] = item;
                mTempTailIndex = i;
                mTailIndex = mTempTailIndex;
                return true;
            }
            else
            {
                // During a read, only the temporary tail moves; SetReadingState(false) publishes
                // it later.
                if (mIsWriting)
                {
                    mList[i] = item;
                    mTempTailIndex = i;
                    return true;
                }
                else
                {
                    // Reading without the writing flag set is refused: the item is not stored and
                    // false is returned.
                    Logger.LogError("This EnQueue situation should not exist.");
                    return false;
                }
            }
        }

        /// <summary>
        /// 出队列
        /// </summary>
        /// <returns></returns>
        public T DeQueue()
        {
            // The lock is taken only while the expansion flag is set; otherwise PDeQueue runs
            // without locking.
            if (mIsExpandCapacity)
            {
                lock (obj)
                {
                    return PDeQueue();
                }

            }
            else
            {
                return PDeQueue();
            }

        }

        /// <summary>
        /// Wraps to 0 at mCapacity, so with N = 5 the index after 4 is 0.
        /// </summary>
        private int NextIndex(int index)
        {
            index++;
            if (index >= mCapacity)
            {
                index = 0;
            }
            return index;
        }

        private bool CheckCanEnQueue()
        {
            if (mTempTailIndex >= mHeadIndex)
            {
                // When not wrapped, the buffer is full only with the tail at the last index and
                // the head at 0; for example, N = 5 is full with head 0 and tail 4.
                return mTempTailIndex != mMaxDataCount || mHeadIndex != 0;
            }
            else
            {
                // When wrapped, the buffer is full once the tail sits just behind the head, for
                // example with tail 1 and head 2.
                return mHeadIndex - mTempTailIndex != 1;
            }
        }

        private T PDeQueue()
        {
            // A read goes ahead if the reading flag is set or no write is in progress; otherwise
            // it logs and returns null.
            if (mIsReading || !mIsWriting)
            {
                if (mHeadIndex != mTailIndex)
                {
                    int i = NextIndex(mHeadIndex);
                    T t = mList[i];
                    // Clears the slot so the buffer no longer references the item it handed out.
                    mList[i] = default(T); ;
                    mHeadIndex = i;
                    return t;
                }
                else
                {
                    return default(T);
                }
            }
            else
            {
                Logger.LogError("This DeQueue situation should not exist.");
                return default(T);
            }
        }

        /// <summary>
        /// After the array grows, a wrapped segment from head+1 up to the old end is moved up by
        /// the expansion length. With N = 5, head 2 and tail 1, growing by 10 moves slots 4 and 3
        /// to 14 and 13, the head becomes 12, and the items then run 13, 14, 0, 1.
        /// </summary>
        private void ExpandCapacity()
        {
            mIsExpandCapacity = true;
            lock (obj)
            {
                mList = CommonExt.ArrayExpand(mList, ExpandCapacityDefaultLen);
                if (mTempTailIndex < mHeadIndex)
                {
                    // Copies from the top index downward, so no element is overwritten before it
                    // has been moved.
                    for (int i = mCapacity - 1; i > mHeadIndex; i--)
                    {
                        mList[i + ExpandCapacityDefaultLen] = mList[i];
                        mList[i] = default(T);
                    }
                    mHeadIndex += ExpandCapacityDefaultLen;
                }
                // Capacity and the maximum count are updated after any moves, because the loop
                // bound relies on the old mCapacity.
                mCapacity += ExpandCapacityDefaultLen;
                mMaxDataCount = mCapacity - 1;
            }
            mIsExpandCapacity = false;
        }
    }

    /// <summary>
    /// 提供有序操作
    /// </summary>
    /// <typeparam name="K"></typeparam>
    /// <typeparam name="V"></typeparam>
    [System.Serializable]
    public class XDictionary<K, V> : IEnumerable<KeyValuePair<K, V>>, IEnumerable
    {
        private Dictionary<K, int> mMap;
        private XList<KeyValuePair<K, V>> mList;
        /// <summary>
        /// Returned by the indexer and TryGetValue for missing keys; it is always default(V).
        /// </summary>
        private V mDefaultValue;
        public int Count
        {
            get
            {
                return mList.Count;
            }
        }
        /// <summary>
        /// Exposes the internal list; adding or removing through it directly breaks the
        /// key-to-index links in mMap.
        /// </summary>
        public XList<KeyValuePair<K, V>> GetList()
        {
            return this.mList;
        }
        public Dictionary<K, int> GetMap()
        {
            return this.mMap;
        }
        public XDictionary(int capacity)
        {
            this.mMap = new Dictionary<K, int>(capacity);
            this.mList = new XList<KeyValuePair<K, V>>(capacity);
            this.mDefaultValue = default(V);
        }
        public XDictionary(IEqualityComparer<K> comparer)
        {
            this.mMap = new Dictionary<K, int>(comparer);
            this.mList = new XList<KeyValuePair<K, V>>();
            this.mDefaultValue = default(V);
        }
        public XDictionary(int capacity, IEqualityComparer<K> comparer)
        {
            this.mMap = new Dictionary<K, int>(capacity, comparer);
            this.mList = new XList<KeyValuePair<K, V>>(capacity);
        }
        public XDictionary()
        {
            this.mMap = new Dictionary<K, int>();
            this.mList = new XList<KeyValuePair<K, V>>();
        }
        /// <summary>
        /// A new key is appended at the end; an existing key is overwritten in place and keeps its
        /// position.
        /// </summary>
        public void Add(K key, V val)
        {
            if (!this.mMap.ContainsKey(key))
            {
                this.mList.Add(new KeyValuePair<K, V>(key, val));
                this.mMap.Add(key, this.mList.Count - 1);
            }
            else
            {
                int num = this.mMap[key];
                this.mList[num] = new KeyValuePair<K, V>(key, val);
            }
        }
        /// <summary>
        /// Swap-with-last removal: with keys A, B, C at 0, 1, 2, removing A moves C to index 0,
        /// giving C, B.
        /// </summary>
        public void Remove(K key)
        {
            if (this.mMap.ContainsKey(key))
            {
                int num = this.mMap[key];
                int count = this.mList.Count;
                if (count > 1)
                {
                    int num2 = count - 1;
                    KeyValuePair<K, V> keyValuePair = this.mList[num2];
                    this.mList[num] = keyValuePair;
                    this.mList.RemoveAt(num2);
                    // The map update comes before Remove, so when the removed entry is itself the
                    // last one, the reassignment to its own key is discarded.
                    this.mMap[keyValuePair.Key] = num;
                    this.mMap.Remove(key);
                }
                else
                {
                    this.mList.RemoveAt(num);
                    this.mMap.Remove(key);
                }
            }
        }
        /// <summary>
        /// The getter returns the default value for a missing key instead of throwing; the setter
        /// adds the key if it is absent.
        /// </summary>
        public V this[K key]
        {
            get
            {
                int index = 0;
                if (mMap.TryGetValue(key, out index))
                {
                    return this.mList[index].Value;
                }
                else
                {
                    return mDefaultValue;
                }

            }
            set
            {
                int index = 0;
                if (mMap.TryGetValue(key, out index))
                {
                    this.mList[index] = new KeyValuePair<K, V>(key, value);
                }
                else
                {
                    Add(key, value);
                }
            }
        }
        public bool ContainsKey(K key)
        {
            return this.mMap.ContainsKey(key);
        }
        public bool TryGetValue(K key, out V value)
        {
            int index = 0;
            if (mMap.TryGetValue(key, out index))
            {
                value = mList[index].Value;
                return true;
            }
            else
            {
                value = mDefaultValue;
                return false;
            }
        }
        public void Clear()
        {
            // Nothing is cleared when Count is 0; mList and mMap are always emptied together
            // otherwise.
            if (this.Count > 0)
            {
                this.mMap.Clear();
                this.mList.Clear();
            }
        }

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            return mList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return mList.GetEnumerator();
        }
    }

    /// <summary>
    /// A List&lt;T&gt; with extra constructors and a range check.
    /// </summary>
    [System.Serializable]
    public class XList<T> : List<T>, IEnumerable<T>, IEnumerable
    {
        public XList()
        {
        }
        public XList(IEnumerable<T> collection) : base(collection)
        {
        }

        public XList(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Counts index equal to Count as in range; only negative values or values above Count
        /// return true.
        /// </summary>
        public bool IsOutOfRange(int index)
        {
            return index < 0 || index > this.Count;
        }
    }
}
