/*
 * Independent conversion helpers that share no state: a bit test, seconds formatted as minutes and
 * seconds, padded binary text, conversions between byte arrays and hex text, hex decoded to
 * five-digit decimals or characters, time stamps and an IPv4 check. Several parsers catch errors
 * silently and return whatever they had built before the failure.
 */
using System;
using System.Linq;
using System.Net;

namespace MyopiaControl.Scripts
{
	public static class GameTool
	{
		public static bool IsNthBitSet(ushort number, int n)
		{
			if (n < 0 || n >= 16)
			{
				throw new ArgumentOutOfRangeException(nameof(n), "n must be between 0 and 15.");
			}

			// For n = 3 the mask is 1000 in binary, so a number of 0x000A (1010) returns true.
			ushort mask = (ushort)(1 << n);
			return (number & mask) != 0;
		}

		public static string sec_to_ms(int duration)
		{
			// TimeSpan splits the seconds into days, hours, minutes and seconds, and days and
			// hours are folded back into minutes so no hour field appears; 3725 s is 1 h 2 min 5
			// s, giving "62:05".
			TimeSpan t = new TimeSpan(0, 0, duration);
			int hours = 0;
			if (t.Days > 0)
			{
				hours = t.Days * 24;
			}

			if (t.Hours > 0)
			{
				hours = hours + t.Hours;
			}

			int minute = hours * 60 + t.Minutes;

			// PadLeft only pads and never cuts, so 6000 s (1 h 40 min) gives "100:00".
			return string.Format("{0}:{1}", minute.ToString().PadLeft(2, '0'), t.Seconds.ToString().PadLeft(2, '0'));
		}

		public static string sec_to_ms_unit(int duration)
		{
			TimeSpan t = new TimeSpan(0, 0, duration);
			int hours = 0;
			if (t.Days > 0)
			{
				hours = t.Days * 24;
			}

			if (t.Hours > 0)
			{
				hours = hours + t.Hours;
			}

			int minute = hours * 60 + t.Minutes;

			// Same arithmetic as sec_to_ms with Chinese unit labels; 65 s gives "01分05秒".
			return string.Format("{0}分{1}秒", minute.ToString().PadLeft(2, '0'), t.Seconds.ToString().PadLeft(2, '0'));
		}

        public static string Get10Turn8Bits(int source)
        {
            string bit = Convert.ToString(source, 2);
            string newbit = "";
            // Pads to at least eight digits, and longer values come back unpadded: 5 gives
            // "00000101" while 300 gives "100101100".
            for(int i=0;i<8-bit.Length;i++)
            {
                newbit += "0";
            }
            newbit += bit;
            return newbit;
        }
        /// <summary>
        /// byte数组转字符串：f9fe590801060401 => F9FE590801060401
        /// </summary>
        public static string byteToHexStr(byte[] bytes)
        {
            string returnStr = "";
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    // "X2" gives two uppercase hex digits per byte; a null array yields an empty
                    // string.
                    returnStr += bytes[i].ToString("X2");
                }
            }
            return returnStr;
        }

        /// <summary>
        /// 空格分隔的十六进制字符串转换成字节数组
        /// </summary>
        public static byte[] GetHexValue(string str)
        {
            string[] b = str.Split(' ');
            byte[] c = new byte[b.Length];
            try
            {
                // Each space-separated token is parsed as hex, so "0A FF" gives {10, 255}; the
                // first token that fails to parse ends the loop and leaves the remaining bytes at
                // 0, and the byte cast keeps only the low eight bits of larger values.
                for (int i = 0; i < b.Length; i++)
                {
                    c[i] = (byte)int.Parse(b[i], System.Globalization.NumberStyles.HexNumber);
                }
            }
            catch
            {
                // ignored
            }

            return c;
        }
        /// <summary>
        /// 十六进制数列转换为十进制String
        /// </summary>
        public static string Convert5bitDec(string inputStr)
        {
            string outputStr = "";
            try
            {
                // Reads four hex digits at a time and writes each as a five-digit decimal, so
                // "00FF0010" gives "0025500016"; a trailing group shorter than four throws, and
                // only the groups already appended are returned.
                for (int i = 0; i < inputStr.Length; i += 4)
                {
                    outputStr += System.Convert.ToInt32(inputStr.Substring(i, 4), 16).ToString("00000");
                }

            }
            catch (System.Exception)
            {

            }
            return outputStr;
        }

        /// <summary>
        /// 十六进制字符转字节数组
        /// </summary>
        public static byte[] strToToHexByte(string hexString)
        {
            // Spaces are removed first, so "0a 1b" gives {0x0A, 0x1B}.
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {
                returnBytes[i] = System.Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
            return returnBytes;
        }
        /// <summary>
        /// 2位ascii码转十进制String
        /// </summary>
        public static string _2bitAsciiConvertDec(string inputStr)
        {
            string outputStr = "";
            try
            {
                for (int i = 0; i < inputStr.Length; i += 2)
                {
                    // Each pair of hex digits becomes one character code, so "4142" gives "AB".
                    outputStr += ((char)System.Convert.ToInt32(inputStr.Substring(i, 2), 16)).ToString();
                }

            }
            catch (System.Exception)
            {

            }
            return outputStr;
        }
        public static string GetCurTime()
        {
            // The fields are not zero-padded and run together without separators, so the text
            // cannot be split back into a date; the appended Ticks value adds sub-second detail.
            return System.DateTime.Now.Year.ToString() + "_"+System.DateTime.Now.Month.ToString()+System.DateTime.Now.Day.ToString()+"_"+
                System.DateTime.Now.Hour.ToString()+System.DateTime.Now.Minute.ToString() +System.DateTime.Now.Second.ToString() + System.DateTime.Now.Ticks.ToString();
        }

		public static uint GetCurrentTimestamp()
		{
			System.DateTime nowTime = System.DateTime.UtcNow;
			System.DateTime unixTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			// Seconds since the Unix epoch in UTC, with the fractional part truncated by the uint
			// cast.
			return (uint)(nowTime - unixTime).TotalSeconds;
		}

        public static bool IsIP(string IP)
        {
            // Requiring exactly four dot-separated parts rejects forms that IPAddress.TryParse
            // would accept, such as "127.1" or IPv6 text.
            if (IP.Split('.').Count() != 4) //判断IP地址是否为合法IP地址
            {
                return false;
            }
            IPAddress address;
            if (IPAddress.TryParse(IP, out address))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
