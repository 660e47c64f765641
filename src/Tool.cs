/*
 * Static helpers for device-info JSON, phone-number checks, Unix-second date conversion,
 * elapsed-time tests, whitespace stripping and year-based age. The date helpers share one rule:
 * the epoch is shifted to local time once, and seconds are added to it.
 */
using System;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class Tool
    {
        /// <summary>
        /// Fills DeviceInfo from Unity's Application and SystemInfo plus VersionCtr's version, then
        /// serializes it with Newtonsoft.Json.
        /// </summary>
        public static string GetDeviceInfo()
        {
            DeviceInfo deviceInfo = new DeviceInfo();
            // Only Android, OSX, Windows and iPhone are mapped. Any other platform leaves
            // deviceInfo.platform unassigned.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    deviceInfo.platform = "Android";
                    break;
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                    deviceInfo.platform = "OSX";
                    break;
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer:
                    deviceInfo.platform = "Windows";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    deviceInfo.platform = "IPhone";
                    break;
            }

            deviceInfo.deviceModel = SystemInfo.deviceModel;
            deviceInfo.versionInfo = SystemInfo.operatingSystem;
            deviceInfo.configVersionInfo = VersionCtr.Instance.GetVersion();
            return Newtonsoft.Json.JsonConvert.SerializeObject(deviceInfo);
        }

        // 判断手机号
        public static bool CheckPhoneIsAble(string input)
        {
            // A null input throws here. Shorter strings return false before the regex is built.
            if (input.Length < 11)
            {
                return false;
            }

            // The pattern is anchored at both ends, so the input needs exactly 11 characters: a
            // leading 1 and ten digits. For example, 13800000000 passes, while a 12-character
            // string fails here.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^1\\d{10}$");
            if (regex.IsMatch(input))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Treats s as seconds since the Unix epoch and adds them to the local-shifted epoch before
        /// formatting. For example, s = 86400 gives one day after it.
        /// </summary>
        public static string GetDateStr(long s, string format = "yyyy年MM月dd日")
        {
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return startTime.AddSeconds(s).ToString(format);
        }

        public static string GetDateTime()
        {
            // 获取系统时间
            return System.DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
        }

        /// <summary>
        /// The same conversion as GetDateStr, without formatting. GetAge(uint) relies on it.
        /// </summary>
        public static DateTime GetDateTime(long s)
        {
            long timeStamp = s;
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return startTime.AddSeconds(timeStamp);
        }

        public static uint GetSecondByDateTime(System.DateTime d)
        {
            // 621355968000000000 is the tick count of the Unix epoch, and 10000000 is the number
            // of ticks per second. For example, 10 seconds past the epoch in UTC gives 10. Values
            // before the epoch go negative and wrap when cast to uint.
            return (uint)((d.ToUniversalTime().Ticks - 621355968000000000L) / 10000000);
        }

        public static bool IsOverTm(System.DateTime tm, int overTm)
        {
            System.TimeSpan timeSpan = System.DateTime.Now - tm;
            // Counts whole elapsed seconds, truncated, and needs a strictly larger value. With
            // overTm 5, 5.9 s returns false and 6 s returns true. A future tm gives a negative
            // span, so it returns false.
            return timeSpan.Ticks / 10000000 > overTm;
        }

        // 去除空格 去除换行和回车
        public static string ReplaceSpaceAndS(string content)
        {
            // Spaces are dropped first, then \s removes every remaining whitespace character,
            // including tabs, line feeds and carriage returns. A null content throws.
            return System.Text.RegularExpressions.Regex.Replace(content.Replace(" ", ""), @"\s", "");
        }

        public static int GetAge(uint birthday)
        {
            // Only the calendar years are subtracted; month and day are ignored. Someone born in
            // December is 1 the following January.
            var age = DateTime.Today.Year - Tool.GetDateTime(birthday).Year;
            // A birth in the current year gives 0, which is raised to 1. Future years stay
            // negative.
            if (age == 0)
                age = 1;
            return age;
        }
        
        public static int GetAge(DateTime tm)
        {
            // Same year-only rule as GetAge(uint), applied directly to tm.
            var age = DateTime.Today.Year - tm.Year;
            if (age == 0)
                age = 1;
            return age;
        }
    }
}
