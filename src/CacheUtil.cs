/*
 * Wraps PlayerPrefs for Bluetooth data that must survive a restart: the paired-device string, a
 * try-connect flag, and the pid and game type last bound to each MAC. Per-device keys join
 * UserManager.UserId and the MAC with '|', and the game type key adds "|GameType". So each user
 * keeps separate bindings for the same device, and reads depend on which user id is set at the
 * time.
 */
using System.Text;
using UnityEngine;

namespace MyopiaControl.Scripts 
{
    public static class CacheUtil
    {
        /// <summary>
        /// 已配对的蓝牙缓存
        /// </summary>
        public const string CACHE_BLUETOOTH_PAIRED_DEVICE_LIST = "CACHE_BLUETOOTH_PAIRED_DEVICE_LIST";
        /// <summary>
        /// 尝试连接蓝牙的次数
        /// </summary>
        public const string IS_TRY_CONNECT_BLUETOOTH = "IS_TRY_CONNECT_BLUETOOTH";

        #region 配对过的蓝牙
        public static void Init() 
        {
            
        }

        public static string PairedCache
        {
            get
            {
                // Empty string when nothing has been saved, which InitPairedCache treats as no
                // paired devices.
                return PlayerPrefs.GetString(CACHE_BLUETOOTH_PAIRED_DEVICE_LIST,string.Empty);
            }
            set
            {
                PlayerPrefs.SetString(CACHE_BLUETOOTH_PAIRED_DEVICE_LIST, value);
            }
        }

        /// <summary>
        /// 是否尝试连接过蓝牙 -1 1 
        /// </summary>
        public static int IsTryConnectBluetooth
        {
            get
            {
                // 0 when never set.
                return PlayerPrefs.GetInt(IS_TRY_CONNECT_BLUETOOTH, 0);
            }
            set
            {
                PlayerPrefs.SetInt(IS_TRY_CONNECT_BLUETOOTH, value);
            }
        }

        /// <summary>
        /// 保存一个mac地址以及对应的pid，使单品重启后，仍可以获（mac+UserManager.UserId）key
        /// </summary>
        /// <param name="mac">Mac.</param>
        /// <param name="pid">Pid.</param>
        public static void SaveMacAndPid(string mac , uint pid)
        {
            // The uint goes into an int slot. The unchecked cast keeps the bits, so 3000000000 is
            // saved as -1294967296, and GetPidByMac's cast back restores it.
            PlayerPrefs.SetInt(UserManager.UserId + "|" + mac, (int)pid); 
        }

        /// <summary>
        /// 删除单个key的缓存
        /// </summary>
        /// <param name="mac">Mac.</param>
        public static void DelMacAndPid(string mac)
        {
            string key = UserManager.UserId + "|" + mac;
            if (PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
            }
        }

        /// <summary>
        /// 通过mac地址获取对应的PID，如果没有，表示没有配对过，后续需要用二维码再次配对
        /// </summary>
        /// <returns>The PID by mac.</returns>
        /// <param name="mac">Mac.</param>
        public static uint GetPidByMac(string mac)
        {
            string key = UserManager.UserId + "|" + mac;
            if (PlayerPrefs.HasKey(key))
            {
                return (uint)PlayerPrefs.GetInt(key);
            }
            // 0 means nothing stored, the same value the connected data uses for no player bound.
            return 0;
        }

        public static void SaveMacAndGameType(string mac , ushort gameType)
        {
            PlayerPrefs.SetInt(UserManager.UserId + "|" + mac + "|GameType", gameType);
        }
        public static int GetGameTypeByMac(string mac)
        {
            string key = UserManager.UserId + "|" + mac + "|GameType";
            if (PlayerPrefs.HasKey(key))
            {
                // Absent keys give -1, which no stored ushort can produce, so callers can tell
                // never-saved apart from game type 0.
                return (ushort)PlayerPrefs.GetInt(key);
            }
            return -1;
        }
        public static void DelGameTypeByMac(string mac)
        {
            string key = UserManager.UserId + "|" + mac + "|GameType";
            if (PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
            }
        }
        #endregion

    }
}
