/*
 * Models Bluetooth devices at each stage the app tracks: a base holding only the MAC, a named
 * device, a paired device with a user-chosen name, a scan result with signal strength and bond
 * status, and a connected device with its session state. Each subclass builds on the one it
 * extends through the base constructor. All setters are private, so values change only through the
 * named methods. The connected type writes pid and game type through CacheUtil as they change, so
 * those values outlive the object.
 */
using System;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 蓝牙BaseData
    /// </summary>
    public class BluetoothDeviceBaseData
    {
        /// <summary>
        /// The key the manager's dictionaries use; it has no change method, so it is fixed once
        /// constructed.
        /// </summary>
        public string Mac { get; private set; }

        public BluetoothDeviceBaseData(string mac)
        {
            Mac = mac;
        }
    }
    /// <summary>
    /// 蓝牙简易Data 仅有一个name
    /// </summary>
    public class BluetoothDeviceSimpleData : BluetoothDeviceBaseData
    {
        public string Name { get; private set; }

        public BluetoothDeviceSimpleData(string mac, string name) : base(mac)
        {
            Name = name;
        }
        /// <summary>
        /// When the manager uses this for a paired device, it then rewrites the stored paired list.
        /// </summary>
        public void ChangeName(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// 拥有两个name 安卓名跟自定义名
    /// </summary>
    public class BluetoothDeviceSelfNameData : BluetoothDeviceSimpleData
    {
        /// <summary>
        /// The name the user gave the device; the manager's GetBluetoothDeviceName prefers it over
        /// the system name.
        /// </summary>
        public string SelfName { get; private set; }

        public BluetoothDeviceSelfNameData(string mac, string name,string selfName) : base(mac, name)
        {
            SelfName = selfName;
        }
        public void ChangeSelfName(string selfName)
        {
            SelfName = selfName;
        }
    }
    /// <summary>
    /// 蓝牙搜索到的设备，有rssi信号
    /// </summary>
    public class BluetoothDeviceData : BluetoothDeviceSimpleData, IComparable
    {
        /// <summary>
        /// Signal strength from the scan; the RssiIndex bands treat values nearer zero as stronger.
        /// </summary>
        public int Rssi { get; private set; }
        /// <summary>
        /// Raw bond status, compared against BluetoothState values as an int.
        /// </summary>
        public int Status { get; private set; }

        public BluetoothDeviceData(string mac, string name, int rssi,int status) : base(mac, name)
        {
            Rssi = rssi;
            Status = status;
        }

        public bool IsPariedDevice
        {
            get { return Status == (int)BluetoothState.BOND_BONDED; }
        }
        /// <summary>
        /// Maps RSSI to a level from 1 to 5 in 20-wide bands: -50 and above gives 5, -65 falls in
        /// the -70 band and gives 4, -100 gives 2, and anything below -110 gives 1.
        /// </summary>
        public int RssiIndex
        {
            get 
            {
                if (Rssi >= -50) 
                {
                    return 5;
                }
                else if (Rssi >= -70) 
                {
                    return 4;
                }
                else if (Rssi >= -90) 
                {
                    return 3;
                }
                else if (Rssi >= -110) 
                {
                    return 2;
                }
                else 
                {
                    return 1;
                }
            }
        }
        /// <summary>
        /// Only RSSI decides the order, and higher sorts after lower. Equal RSSI returns 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            BluetoothDeviceData data = obj as BluetoothDeviceData;
            if (Rssi == data.Rssi)
            {
                return 0;
            }
            if (Status > data.Status)
            {
                if (Rssi > data.Rssi)
                {
                    return 1;
                }
                else 
                {
                    return -1;
                }
            }
            else
            {
                if (Rssi > data.Rssi)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }
        /// <summary>
        /// Named Tostring, so it is a separate method from object.ToString and runs only where it
        /// is called by that name, as in the manager's log lines.
        /// </summary>
        public string Tostring() 
        {
            return string.Format("Name:{0},Mac:{1},Rssi:{2},Status:{3}",Name,Mac,Rssi,Status);
        }
    }

    /// <summary>
    /// Live state of one connected device: its session state, the game being run, the player id
    /// bound to it, and the latest data pushed from the device.
    /// </summary>
    public class BluetoothConnectedDeviceData : BluetoothDeviceSimpleData
    {
        public BLUETOOTH_DEVICE_STATE State { get; private set; }
        public ushort GameType { get; private set; }
        public ushort GameId { get; private set; }
        /// <summary>
        /// Player id bound to the device; 0 means none, which HadPlayerUnit and SamePlayerUnit rely
        /// on.
        /// </summary>
        public uint Pid { get; private set; }
        public string SysOtherInfo { get; private set; } = "";
        public SubGameSysBaseData SysData { get; private set; }
        /// <summary>
        /// Time of the last SetOtherInfo call, or of construction or a pid reset if none came
        /// since.
        /// </summary>
        public DateTime SysOtherInfoDateTime { get; private set; }

        public BluetoothConnectedDeviceData(string mac,string name,uint pid = 0,BLUETOOTH_DEVICE_STATE state = BLUETOOTH_DEVICE_STATE.CONNECTED, ushort gameType = 0, ushort gameId = 0) : base(mac, name)
        {
            Pid = pid;
            // Goes through SetState so the first state is logged like every later change.
            SetState(state);
            GameType = gameType;
            GameId = gameId;
            SysOtherInfoDateTime = DateTime.Now;
            SysOtherInfo = "";
        }

        /// <summary>
        /// Unlike SetGameTypeAndId, this does not persist the game type and leaves GameId as it
        /// was; it also replaces SysData with a fresh object for the type.
        /// </summary>
        public void SetCurGameTypeParam(GAME_TYPE_ENUM gameType)
        {
            GameType = (ushort)gameType;
            SysData = new SubGameSysBaseData(gameType);
        }

        public void SetState(BLUETOOTH_DEVICE_STATE state) 
        {
            Logger.Log($"BluetoothData SetState old:{State},new:{state}");
            State = state;
        }
        public void SetGameTypeAndId(ushort gameType , ushort gameId)
        {
            Logger.Log($"SetGameID gameType:{gameType},gameId:{gameId}");
            GameType = gameType;
            GameId = gameId;
            // Persisted per user and MAC, so the value can be read back with
            // CacheUtil.GetGameTypeByMac after a restart.
            CacheUtil.SaveMacAndGameType(Mac,gameType);
        }
        /// <summary>
        /// Example: with Pid 5, SetPid(0) deletes the stored pid, sets state PARAMING, zeroes game
        /// type and id, and drops SysData and the other info; a second SetPid(0) returns at once
        /// because the value is unchanged.
        /// </summary>
        public void SetPid(uint pid) 
        {
            if (Pid == pid) 
            {
                return;
            }
            Logger.Log($"BluetoothData SetPid old:{Pid},new:{pid}");
            if (pid == 0)
            {
                CacheUtil.DelMacAndPid(Mac);
                Logger.Log("SetPid rest ConnectedData");
                SetState(BLUETOOTH_DEVICE_STATE.PARAMING);
                GameType = 0;
                GameId = 0;
                SysOtherInfoDateTime = DateTime.Now;
                SysOtherInfo = "";
                SysData = null;
            }
            else {
                CacheUtil.SaveMacAndPid(Mac, pid);
            }
            // Assigned last so the log line above still shows the previous value.
            Pid = pid; 
        }

        /// <summary>
        /// A device in GAME_RESULT stays there; any other state becomes GAME_PLAYING. SysData is
        /// replaced even when the argument is null.
        /// </summary>
        public void SetOrientation(SubGameSysBaseData sysData)
        {
            if (State == BLUETOOTH_DEVICE_STATE.GAME_RESULT)
            {
                Logger.Log("SetOrientation because State==3,sou not set SetState(2)");
            }
            else
            {
                SetState(BLUETOOTH_DEVICE_STATE.GAME_PLAYING);//游戏中
            }
            SysData = sysData;
        }

        /// <summary>
        /// 是否有userid，也就是自己在用的设备
        /// </summary>
        /// <returns></returns>
        public bool HadPlayerUnit()
        {
            return Pid != 0;
        }

        /// <summary>
        /// 是否已经绑定，并且是自己的设备
        /// </summary>
        /// <returns></returns>
        public bool SamePlayerUnit(uint pid)
        {
            // pid 0 never matches, not even a device whose Pid is also 0.
            return Pid > 0 && Pid == pid;
        }

        /// <summary>
        /// True only for the four in-session states; any other state returns false. Each call
        /// writes a log line.
        /// </summary>
        public bool IsWorking()
        {
            bool isWorking = State == BLUETOOTH_DEVICE_STATE.GAME_PLAYING ||
                State == BLUETOOTH_DEVICE_STATE.GAME_PAUSE ||
                State == BLUETOOTH_DEVICE_STATE.GAME_CHECKING ||
                State == BLUETOOTH_DEVICE_STATE.GAME_CHECK_ONE_FINISH;
            Logger.Log($"IsWorking:{isWorking},State:{State}");
            return isWorking;
        }

        /// <summary>
        /// True only while the device is working and its game type is one of the seven check types;
        /// a device working in any other game returns false.
        /// </summary>
        public bool IsChecking()
        {
            if (!IsWorking())
            {
                return false;
            }
            // GameType is stored as a ushort, so it is cast to compare it with the check types.
            GAME_TYPE_ENUM gameType = (GAME_TYPE_ENUM)GameType;
            return gameType == GAME_TYPE_ENUM.ADJUST_CHECK_PRE ||
                gameType == GAME_TYPE_ENUM.ADJUST_CHECK ||
                gameType == GAME_TYPE_ENUM.BLEND_CHECK ||
                gameType == GAME_TYPE_ENUM.NRA_PRA_CHECK ||
                gameType == GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK ||
                gameType == GAME_TYPE_ENUM.EYE_POS_CHECK ||
                gameType == GAME_TYPE_ENUM.STEREO_CHECK;
        }
        public string Tostring()
        {
            return $"Name:{Name},Mac:{Mac},Pid:{Pid},State:{State},GameType:{GameType},SysOtherInfo:{SysOtherInfo},SysOtherInfoDateTime:{SysOtherInfoDateTime}";
        }

        /// <summary>
        /// Stores the JSON as received and stamps the time, so readers can tell how fresh it is.
        /// </summary>
        public void SetOtherInfo(string json)
        {
            SysOtherInfo = json;
            SysOtherInfoDateTime = DateTime.Now;
        }

        /// <summary>
        /// Order matters. State is set before SetPid, and SetPid(0) on a bound device resets the
        /// state to PARAMING and clears game type and id. SetOrientation then sets GAME_PLAYING
        /// unless the state is GAME_RESULT. So after a copy, State is GAME_RESULT only if the
        /// source was in GAME_RESULT and no pid reset happened; otherwise it is GAME_PLAYING.
        /// SysOtherInfoDateTime is not copied.
        /// </summary>
        public void Copy(BluetoothConnectedDeviceData data)
        {
            SetGameTypeAndId(data.GameType , data.GameId);
            SetState(data.State);
            SetPid(data.Pid);
            SetOrientation(data.SysData);
            SysOtherInfo = data.SysOtherInfo;
        }
    }
}
