/*
 * Reads and writes settings in Unity PlayerPrefs under fixed string keys, with no values held in
 * fields, so every getter reads the stored value again. Four device parameters are integers
 * defaulting to 0, and the music flag is stored as 1 or 0 and reads as on when unset. Bluetooth
 * entries form an append-only string joined by '$', and the printer MAC is a plain string
 * defaulting to empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public static class PlayerPrefsTool
    {
        private const string OPERATION_CurJawSupportParameter = "OPERATION_CurJawSupportParameter";
        private const string OPERATION_CurPDParameter = "OPERATION_CurPDParameter";
        private const string OPERATION_CurGrassLeftParameter = "OPERATION_CurGrassLeftParameter";
        private const string OPERATION_CurGrassRightParameter = "OPERATION_CurGrassRightParameter";

        private const string MUSIC_STATE = "MUSIC_STATE";


        /// <summary>
        /// Public, so other code can read or clear this key directly in PlayerPrefs.
        /// </summary>
        public const string BLUETOOTH_HAD_CONNECTED = "BLUETOOTH_HAD_CONNECTED";
        public const string PRINTER_CACHE_MAC = "PRINTER_CACHE_MAC";

        /// <summary>
        /// 缓存的下颚托参数.--注意：这个参数是手动设置的，code中不要设置
        /// </summary>
        public static int Cache_CurJawSupportParameter
        {
            get { return PlayerPrefs.GetInt(OPERATION_CurJawSupportParameter, 0); }
            set { PlayerPrefs.SetInt(OPERATION_CurJawSupportParameter, value); }
        }

        /// <summary>
        /// 缓存的瞳距参数--注意：这个参数是手动设置的，code中不要设置
        /// </summary>
        public static int Cache_CurPDParameter
        {
            get { return PlayerPrefs.GetInt(OPERATION_CurPDParameter, 0); }
            set { PlayerPrefs.SetInt(OPERATION_CurPDParameter, value); }
        }

        /// <summary>
        /// 缓存的左眼视固参数--注意：这个参数是手动设置的，code中不要设置
        /// </summary>
        public static int Cache_CurGrassLeftParameter
        {
            get { return PlayerPrefs.GetInt(OPERATION_CurGrassLeftParameter, 0); }
            set { PlayerPrefs.SetInt(OPERATION_CurGrassLeftParameter, value); }
        }

        /// <summary>
        /// 缓存的右眼视固参数--注意：这个参数是手动设置的，code中不要设置
        /// </summary>
        public static int Cache_CurGrassRightParameter
        {
            get { return PlayerPrefs.GetInt(OPERATION_CurGrassRightParameter, 0); }
            set { PlayerPrefs.SetInt(OPERATION_CurGrassRightParameter, value); }
        }

        /// <summary> 音乐是否开启--基础操作音的音效，背景音乐设置 </summary>
        public static bool MusicState
        {
            // True is stored as 1 and false as 0; on reading, any stored value other than 1 counts
            // as false.
            set
            {
                int state = 1;
                if (value == false)
                {
                    state = 0;
                }

                PlayerPrefs.SetInt(MUSIC_STATE, state);
            }
            get { return PlayerPrefs.GetInt(MUSIC_STATE, 1) == 1; }
        }

        /// <summary>
        /// 已经连接过蓝牙的缓存
        /// </summary>
        public static string SetBluetootHadConnected
        {
            // Write-only property: each assignment appends the value plus '$', so duplicates are
            // stored again. For example, adding "A" then "B" gives "A$B$". A value containing '$'
            // is split into several entries when read.
            set
            {
                string temps = PlayerPrefs.GetString(BLUETOOTH_HAD_CONNECTED, string.Empty);
                PlayerPrefs.SetString(BLUETOOTH_HAD_CONNECTED, temps + value + "$");
            }
        }

        /// <summary>
        /// 已经连接过蓝牙的缓存
        /// </summary>
        public static List<string> GetBluetootHadConnected
        {
            get
            {
                // Splitting "A$B$" yields "A", "B" and ""; blank or whitespace pieces are dropped,
                // giving ["A", "B"], and an empty store gives an empty list.
                string temps = PlayerPrefs.GetString(BLUETOOTH_HAD_CONNECTED, string.Empty);
                string[] str_Array = temps.Split('$');
                int count = str_Array.Length;
                List<string> values = new List<string>(count);
                for (int i = 0; i < count; i++)
                {
                    string temp = str_Array[i];
                    if (!string.IsNullOrWhiteSpace(temp))
                        values.Add(temp);
                }

                return values;
            }
        }

        /// <summary>
        /// 打印机缓存MAC
        /// </summary>
        public static string Cache_PrinterMAC
        {
            get { return PlayerPrefs.GetString(PRINTER_CACHE_MAC, ""); }
            set { PlayerPrefs.SetString(PRINTER_CACHE_MAC, value); }
        }
    }
}
