/*
 * Holds the app's in-memory Bluetooth device lists in one singleton: devices found by scanning,
 * devices paired before, and devices now connected. The paired list is mirrored to PlayerPrefs as
 * one delimited string. Connected devices also carry receive buffers, pending disconnect timers
 * and update progress. Init reloads the paired list from storage and recreates the other
 * dictionaries empty. The Add, Remove and Change methods update the dictionaries and announce each
 * change through Bluetooth_Event. The query methods derive names, status words and player bindings
 * from those dictionaries. DispatachReceiveData assembles incoming bytes per MAC and hands
 * finished messages to SocketHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using LitJson;

namespace MyopiaControl.Scripts
{
    public class BluetoothDataManager : TSingleton<BluetoothDataManager>
    {
        /// <summary>
        /// 配对过的蓝牙缓存
        /// </summary>
        private XDictionary<string, BluetoothDeviceSelfNameData> mBluetoothPairedCacheDict = new XDictionary<string, BluetoothDeviceSelfNameData>();

        /// <summary>
        /// 搜索到的蓝牙列表
        /// </summary>
        private XDictionary<string, BluetoothDeviceData> mBluetoothFoundDeviceDataDict = new XDictionary<string, BluetoothDeviceData>(4);
        /// <summary>
        /// 连接上的蓝牙列表
        /// </summary>
        private XDictionary<string, BluetoothConnectedDeviceData> mBluetoothConnectedDeviceDataDict = new XDictionary<string, BluetoothConnectedDeviceData>(7);

        /// <summary>
        /// Pending removal timers from RemoveBluetoothConnectedDataWhile, keyed by MAC, so a
        /// reconnect can cancel them.
        /// </summary>
        private XDictionary<string, TimeoutInfo> mBluetoothConnectedDisTimeoutDict = new XDictionary<string, TimeoutInfo>();

        /// <summary>
        /// One receive buffer per connected MAC, created on connect and dropped when the device is
        /// removed.
        /// </summary>
        private XDictionary<string, DataHolder> mConnectedDataHolderDict = new XDictionary<string, DataHolder>();
        /// <summary>
        /// Latest update progress per MAC, as the fraction computed in SetUpdateProgress.
        /// </summary>
        private XDictionary<string, float> mConnectedUpdateProgressDict = new XDictionary<string, float>();

        public override void Init()
        {
            base.Init();
            InitDiscoveryCache();
            InitPairedCache();
            InitConnectedCache();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Connected takes priority over bonded, and a MAC in neither gets the not-paired word. The
        /// bonded branch reads the scan list's Status, not the paired cache.
        /// </summary>
        public string EvaluateMacWord(string mac)
        {
            if (mBluetoothConnectedDeviceDataDict.ContainsKey(mac))
            {
                return "已连接";
            }
            else if (mBluetoothFoundDeviceDataDict.ContainsKey(mac) && mBluetoothFoundDeviceDataDict[mac].Status == (int)BluetoothState.BOND_BONDED)//已配对
            {
                return "已配对";
            }
            else
            {
                return "未配对";
            }
        }

        /// <summary>
        /// Falls through four sources in order: paired SelfName, then scanned name, then connected
        /// name, then the MAC itself. Example: a paired device with a blank SelfName that is
        /// connected but not in the scan list returns its connected Name.
        /// </summary>
        public string GetBluetoothDeviceName(string mac)
        {
            string name = string.Empty;
            if (mBluetoothPairedCacheDict.ContainsKey(mac))
            {
                name = mBluetoothPairedCacheDict[mac].SelfName;
            }
            if (string.IsNullOrWhiteSpace(name))
            {
                BluetoothDeviceData connectedData;
                if (mBluetoothFoundDeviceDataDict.TryGetValue(mac, out connectedData))
                {
                    name = connectedData.Name;
                }
                BluetoothConnectedDeviceData data;
                if (string.IsNullOrWhiteSpace(name) && mBluetoothConnectedDeviceDataDict.TryGetValue(mac, out data))
                {
                    name = data.Name;
                }
            }
            if (string.IsNullOrWhiteSpace(name))
            {
                name = mac;
            }
            return name;
        }

        public enum MAC_STATE
        {
            None,
            FOUND,
            PAIRED,
            CONNECTED
        }

        /// <summary>
        /// Later checks overwrite earlier ones, so the strongest relation wins: CONNECTED over
        /// PAIRED over FOUND over None. Unlike EvaluateMacWord, this uses the paired cache rather
        /// than bond status.
        /// </summary>
        public MAC_STATE EvaluateMacEnum(string mac)
        {
            MAC_STATE state = MAC_STATE.None;
            if (mBluetoothFoundDeviceDataDict.ContainsKey(mac))
            {
                state = MAC_STATE.FOUND;
            }
            if (mBluetoothPairedCacheDict.ContainsKey(mac))
            {
                state = MAC_STATE.PAIRED;
            }
            if (mBluetoothConnectedDeviceDataDict.ContainsKey(mac))
            {
                state = MAC_STATE.CONNECTED;
            }
            return state;
        }

        public void SetUpdateProgress(string mac , long cur, long total)
        {
            // Example: cur 512 of total 2048 gives 0.25. With total 0 the float division gives
            // infinity, or NaN when cur is also 0, rather than throwing.
            float progress = cur * 1.0f / (total * 1.0f);
            if (!mConnectedUpdateProgressDict.ContainsKey(mac))
            {
                mConnectedUpdateProgressDict.Add(mac, progress);
            }
            else {
                mConnectedUpdateProgressDict[mac] = progress;
            }
        }

        /// <summary>
        /// 0 for a MAC with no progress reported yet.
        /// </summary>
        public float GetUpdateProgress(string mac)
        {
            if (mConnectedUpdateProgressDict.ContainsKey(mac))
            {
                return mConnectedUpdateProgressDict[mac];
            }
            else
            {
                return 0;
            }
        }
        #region 搜索到的蓝牙缓存
        public void InitDiscoveryCache()
        {
            mBluetoothFoundDeviceDataDict = new XDictionary<string, BluetoothDeviceData>(4);
        }
        /// <summary>
        /// Devices the system already reports as bonded are logged and not stored, and no event is
        /// sent for them. A repeated MAC replaces its entry, so the newest RSSI and status are
        /// kept.
        /// </summary>
        public void AddBluetoothFoundDeviceData(BluetoothDeviceData data)
        {
            string mac = data.Mac;
            if (data.Status == (int)BluetoothState.BOND_BONDED)
            {
                Logger.Log(string.Format("搜索到一个已经配对的蓝牙 Name:{0},Mac:{1},Rssi:{2}", data.Name, data.Mac, data.Rssi));
                return;
            }
            if (mBluetoothFoundDeviceDataDict.ContainsKey(mac))
            {
                mBluetoothFoundDeviceDataDict.Remove(mac);
            }
            mBluetoothFoundDeviceDataDict.Add(mac, data);
            Bluetooth_Event.sNotifier.DispatchCmd("BLUETOOTH_SCANEDDEVICE", null);
        }
        public void RemoveBluetoothFoundDeviceData(string mac)
        {
            if (mBluetoothFoundDeviceDataDict.ContainsKey(mac))
            {
                mBluetoothFoundDeviceDataDict.Remove(mac);
            }
            // The event is sent even when the MAC was not in the list.
            Bluetooth_Event.sNotifier.DispatchCmd("BLUETOOTH_SCANEDDEVICE", null);
        }
        /// <summary>
        /// Returns null for an unknown MAC.
        /// </summary>
        public BluetoothDeviceData GetBluetoothFoundDeviceDataByMac(string mac)
        {
            BluetoothDeviceData data = null;
            mBluetoothFoundDeviceDataDict.TryGetValue(mac, out data);
            return data;
        }
        public XList<BluetoothDeviceData> GetRankBluetoothFoundDeviceList()
        {
            // A new list is built on each call, so callers can reorder or change it without
            // touching the dictionary.
            XList<BluetoothDeviceData> list = new XList<BluetoothDeviceData>(mBluetoothFoundDeviceDataDict.Count);
            foreach (var item in mBluetoothFoundDeviceDataDict)
            {
                list.Add(item.Value);
            }
            list.Sort();
            return list;
        }
        #endregion

        #region 已连接且配对过的蓝牙列表
        public bool HadPairedData
        {
            get
            {
                return mBluetoothPairedCacheDict != null && mBluetoothPairedCacheDict.Count > 0;
            }
        }

        /// <summary>
        /// Returns the live dictionary. Edits made through it reach PlayerPrefs only when one of
        /// the change methods next calls SetPairedCache.
        /// </summary>
        public XDictionary<string, BluetoothDeviceSelfNameData> PairedCahceDict 
        {
            get 
            {
                return mBluetoothPairedCacheDict;
            }
        }
        /// <summary>
        /// Unknown MACs are ignored; a change rewrites the whole stored list.
        /// </summary>
        public void ChangePairedDeviceSelfName(string mac, string selfName)
        {
            if (mBluetoothPairedCacheDict.ContainsKey(mac))
            {
                BluetoothDeviceSelfNameData data = mBluetoothPairedCacheDict[mac];
                if (data != null)
                {
                    data.ChangeSelfName(selfName);
                    SetPairedCache();
                }
            }
        }

        public void ChangePairedBluetoothName(string mac, string name)
        {
            if (mBluetoothPairedCacheDict.ContainsKey(mac))
            {
                BluetoothDeviceSelfNameData data = mBluetoothPairedCacheDict[mac];
                if (data != null)
                {
                    data.ChangeName(name);
                    SetPairedCache();
                }
            }
        }

        public void DelPairedDevice(string mac)
        {
            if (mBluetoothPairedCacheDict.ContainsKey(mac))
            {
                mBluetoothPairedCacheDict.Remove(mac);
                SetPairedCache();
            }
        }

        /// <summary>
        /// Loading from storage passes false, so reading the cache does not rewrite it.
        /// AddBluetoothConnectedData passes true, so a newly connected device is saved.
        /// </summary>
        public void AddPairedDevice(BluetoothDeviceSelfNameData data, bool isWriteToCache = false)
        {
            mBluetoothPairedCacheDict.Add(data.Mac, data);
            if (isWriteToCache)
            {
                SetPairedCache();
            }
        }

        private void InitPairedCache()
        {
            mBluetoothPairedCacheDict = new XDictionary<string, BluetoothDeviceSelfNameData>(10);
            string str = CacheUtil.PairedCache;
            if (string.IsNullOrWhiteSpace(str))
            {
                return;
            }
            // Records are split on ';' and fields on ','. The trailing ';' leaves an empty piece,
            // which is skipped. Each record needs at least three fields; the names are unescaped.
            string[] list = str.Split(';');
            foreach (string str1 in list)
            {
                if (!string.IsNullOrWhiteSpace(str1))
                {
                    // The MAC field is neither escaped on write nor unescaped here.
                    string[] strdata = str1.Split(',');
                    BluetoothDeviceSelfNameData data = new BluetoothDeviceSelfNameData(strdata[0] , UnescapeCacheField(strdata[1]) , UnescapeCacheField(strdata[2]));
                    AddPairedDevice(data);
                }
            }
        }
        /// <summary>
        /// 格式 mac,name,selfName;mac,name,selfName;....
        /// </summary>
        private void SetPairedCache()
        {
            // Rebuilds the full string from the dictionary on each call. Example: MAC M1 with name
            // a,b and self-name x gives "M1,a%2Cb,x;". A null name appends nothing, so it reads
            // back as an empty string.
            StringBuilder b = new StringBuilder();
            foreach (var con in mBluetoothPairedCacheDict)
            {
                BluetoothDeviceSelfNameData data = con.Value;
                b.Append(data.Mac);
                b.Append(",");
                b.Append(EscapeCacheField(data.Name));
                b.Append(",");
                b.Append(EscapeCacheField(data.SelfName));
                b.Append(";");
            }
            CacheUtil.PairedCache = b.ToString();
        }

        /// <summary>
        /// A name may hold the separators, so '%', ',' and ';' are written as %25, %2C and %3B and
        /// each record still splits into its three fields.
        /// </summary>
        private static string EscapeCacheField(string field)
        {
            // '%' is replaced first, so the percent signs that the later escapes add are not
            // escaped again.
            return field?.Replace("%", "%25").Replace(",", "%2C").Replace(";", "%3B");
        }

        private static string UnescapeCacheField(string field)
        {
            // Runs in reverse order, with %25 last. A name holding the literal text %3B is stored
            // as %253B, which contains no %3B, so only the last step turns it back into %3B.
            return field.Replace("%3B", ";").Replace("%2C", ",").Replace("%25", "%");
        }

        #endregion

        #region 已连接的蓝牙列表
        private void InitConnectedCache()
        {
            // Recreating these also discards any buffered bytes, pending timer entries and
            // progress kept from earlier connections.
            mBluetoothConnectedDeviceDataDict = new XDictionary<string, BluetoothConnectedDeviceData>(7);
            mBluetoothConnectedDisTimeoutDict = new XDictionary<string, TimeoutInfo>();
            mConnectedDataHolderDict = new XDictionary<string, DataHolder>();
            mConnectedUpdateProgressDict = new XDictionary<string, float>();
        }
        public void AddBluetoothConnectedData(BluetoothConnectedDeviceData data)
        {
            Logger.Log("mBluetoothConnectedDeviceDataDict add mac:" + data.Mac);
            BluetoothConnectedDeviceData oldData;
            if (mBluetoothConnectedDeviceDataDict.TryGetValue(data.Mac, out oldData))
            {
                // The new object takes over the stored session, so a drop and reconnect keeps pid,
                // game type, state and data.
                data.Copy(oldData);
                Logger.Log("AddBluetoothConnectedData had mac:" + data.Mac + ",doing BluetoothConnectedDeviceData.Copy.new data:" + data.Tostring() + ",old:" + oldData.Tostring());
            }
            mBluetoothConnectedDeviceDataDict.Add(data.Mac, data);

            TimeoutInfo info;
            if (mBluetoothConnectedDisTimeoutDict.TryGetValue(data.Mac,out info))
            {
                // Reconnecting within the delay cancels the removal scheduled by
                // RemoveBluetoothConnectedDataWhile.
                GlobalFunction.GTimer.DelTimeout(info);
                mBluetoothConnectedDisTimeoutDict.Remove(data.Mac);
            }
            // A fresh buffer on each connect, so bytes from an earlier connection are not mixed
            // into new messages.
            DataHolder dataHolder = new DataHolder();
            dataHolder.Reset();
            mConnectedDataHolderDict.Add(data.Mac, dataHolder);
            // The system name is used for both name and self-name, and true writes the paired list
            // to PlayerPrefs.
            AddPairedDevice(new BluetoothDeviceSelfNameData(data.Mac, data.Name, data.Name),true);
            Bluetooth_Event.sNotifier.DispatchCmd("BLUETOOTH_ONE_BLUETOOTH_CONNECTED", data);
        }

        /// <summary>
        /// Marks a dropped device DISCONNECTED_WHILE and schedules its removal through GTimer with
        /// a delay of 30. Repeat calls while a timer is pending for the MAC do nothing. The device
        /// stays in the connected list, so a reconnect can restore it, until the timer calls
        /// RemoveBluetoothConnectedData.
        /// </summary>
        public void RemoveBluetoothConnectedDataWhile(string mac) 
        {
            if (!mBluetoothConnectedDisTimeoutDict.ContainsKey(mac))
            {
                TimeoutInfo info = GlobalFunction.GTimer.SetTimeout(RemoveDisConnectedDeviceWithTimeout, 30, mac);
                mBluetoothConnectedDisTimeoutDict.Add(mac, info);

                BluetoothConnectedDeviceData data;
                if (mBluetoothConnectedDeviceDataDict.TryGetValue(mac, out data))
                {
                    data.SetState(BLUETOOTH_DEVICE_STATE.DISCONNECTED_WHILE);
                }
                Bluetooth_Event.sNotifier.DispatchCmd("BLUETOOTH_ONE_BLUETOOTH_DISCONNECTED_WHILE", mac);
            }
        }
        /// <summary>
        /// The MAC given to SetTimeout comes back here as objValue.
        /// </summary>
        void RemoveDisConnectedDeviceWithTimeout(TimeoutInfo obj)
        {
            RemoveBluetoothConnectedData(obj.objValue as string);
        }


        /// <summary>
        /// Removes the device and its receive buffer at once and sends the disconnected event; its
        /// progress entry is left in place.
        /// </summary>
        public void RemoveBluetoothConnectedData(string mac)
        {
            Logger.Log("mBluetoothConnectedDeviceDataDict remove mac:" + mac);
            mBluetoothConnectedDeviceDataDict.Remove(mac);
            mConnectedDataHolderDict.Remove(mac);
            Bluetooth_Event.sNotifier.DispatchCmd("BLUETOOTH_ONE_BLUETOOTH_DISCONNECTED", mac);
        }

        /// <summary>
        /// Unknown MACs are ignored without a log, unlike ChangeConnectedDeviceGameType, which logs
        /// an error.
        /// </summary>
        public void ChangeConnectedDeviceState(string mac, BLUETOOTH_DEVICE_STATE state)
        {
            BluetoothConnectedDeviceData data = GetBluetoothConnectedData(mac);
            if (data != null)
            {
                data.SetState(state);
                Bluetooth_Event.sNotifier.DispatchCmd("BLUETOOTH_CONNECTED_DEVICE_PARAMS",data);
            }
        }

        public void ChangeConnectedDeviceGameType(string mac, ushort gameType , ushort gameId)
        {
            BluetoothConnectedDeviceData data = GetBluetoothConnectedData(mac);
            if (data != null)
            {
                // SetGameTypeAndId also persists the game type per user and MAC.
                data.SetGameTypeAndId(gameType , gameId);
                Bluetooth_Event.sNotifier.DispatchCmd("BLUETOOTH_CONNECTED_DEVICE_PARAMS", data);
                return;
            }
            Logger.LogError(string.Format("ChangeConnectedDeviceGameType Error mac:{0},gameType:{1}", mac , gameType));
        }

        public BluetoothConnectedDeviceData GetBluetoothConnectedData(string mac)
        {
            if (mBluetoothConnectedDeviceDataDict.ContainsKey(mac))
            {
                return mBluetoothConnectedDeviceDataDict[mac];
            }
            return null;
        }

        /// <summary>
        /// The live dictionary, not a copy.
        /// </summary>
        public XDictionary<string, BluetoothConnectedDeviceData> BluetoothConnectedDeviceDataDict
        {
            get { return mBluetoothConnectedDeviceDataDict; }
        }

        /// <summary>
        /// The event carries the JSON and is sent even when the MAC is not connected.
        /// </summary>
        public void DispatachReceiveOtherInfo(Model_cmd_resp_bt_sys_b_other_info model)
        {
            string json = model.OtherInfo;
            BluetoothConnectedDeviceData data = GetBluetoothConnectedData(model.Mac);
            if (data != null)
            {
                data.SetOtherInfo(json);
            }
            else {
                Logger.LogError("ChangeConnectedDeviceGameType Error mac:" + model.Mac);
            }
            Bluetooth_Event.sNotifier.DispatchCmd("BLUETOOTH_RECEIVE_B_OTHER_INFO", json);
        }

        /// <summary>
        /// Returns false when the MAC is not connected. Passing 0 clears the binding and resets the
        /// device session through SetPid.
        /// </summary>
        public bool UpdateConnectedDeviceDataPid(string mac, uint pid)
        {
            if (mBluetoothConnectedDeviceDataDict.TryGetValue(mac,out BluetoothConnectedDeviceData data))
            {
                data.SetPid(pid);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first connected device bound to the pid, in the dictionary's iteration
        /// order. pid 0 never matches, because SamePlayerUnit needs a positive pid.
        /// </summary>
        public (bool,string) BoundBluetoothDeviceMac(uint pid)
        {
            foreach (var con in mBluetoothConnectedDeviceDataDict)
            {
                BluetoothConnectedDeviceData data = con.Value;
                if (data.SamePlayerUnit(pid))
                {
                    return (true,data.Mac);
                }
            }
            return (false, string.Empty);
        }

        /// <summary>
        /// DEFAULT when no connected device is bound to the pid.
        /// </summary>
        public BLUETOOTH_DEVICE_STATE BoundBluetoothDeviceState(uint pid)
        {
            var data = BoundBluetoothDeviceMac(pid);
            if (data.Item1)
            {
                BluetoothConnectedDeviceData connectData = GetBluetoothConnectedData(data.Item2);
                if (connectData != null)
                {
                    return connectData.State;
                }
            }
            return BLUETOOTH_DEVICE_STATE.DEFAULT;
        }

        public bool BluetoothDeviceIsWorking(uint pid)
        {
            var data = BoundBluetoothDeviceMac(pid);
            if (data.Item1)
            {
                BluetoothConnectedDeviceData connectData = GetBluetoothConnectedData(data.Item2);
                if (connectData != null)
                {
                    return connectData.IsWorking();
                }
            }
            return false;
        }

        /// <summary>
        /// Same lookup as BluetoothDeviceIsWorking, but true only while the bound device is running
        /// a check game type.
        /// </summary>
        public bool BluetoothDeviceIsChecking(uint pid)
        {
            var data = BoundBluetoothDeviceMac(pid);
            if (data.Item1)
            {
                BluetoothConnectedDeviceData connectData = GetBluetoothConnectedData(data.Item2);
                if (connectData != null)
                {
                    return connectData.IsChecking();
                }
            }
            return false;
        }
        #endregion

        #region 数据接收解析

        /// <summary>
        /// Each chunk is appended to its MAC's buffer. The loop then forwards every message the
        /// holder reports finished, removing it from the head before testing again, so one chunk
        /// can yield several messages. Chunks for a MAC with no holder are logged and dropped;
        /// holders exist only between connect and removal.
        /// </summary>
        public void DispatachReceiveData(string mac , byte[] data)
        {
            Logger.Log(string.Format("DispatachReceiveData mac:{0},data.Lenght:{1}", mac,data.Length));
            if (mConnectedDataHolderDict.ContainsKey(mac))
            {
                DataHolder holder = mConnectedDataHolderDict[mac];
                if (holder != null)
                {
                    holder.PushData(data, data.Length);
                    while (holder.IsFinished())
                    {
                        TSingleton<SocketHelper>.Instance.AddToReceiveQueue(holder.mRecvData);
                        holder.RemoveFromHead();
                    }
                    Logger.Log("out from while");
                }
                else {
                    Logger.LogError("DispatachReceiveData holder==null,with mac is:" + mac);
                }
            }
            else
            {
                Logger.LogError("DispatachReceiveData mConnectedDataHolderDict not containkey mac:" + mac);
            }
        }
        #endregion


    }
}
