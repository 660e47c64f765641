/*
 * Converts between C# unsigned bytes and Java's signed bytes for the Android bridge.
 */
using System;

namespace MyopiaControl.Scripts
{
    public static class AndroidUtils
    {
        public static sbyte[] ByteToSByte(byte[] data)
        {
            sbyte[] rs = new sbyte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                // Values above 127 wrap into the negative range: 200 becomes 200 - 256 = -56.
                if (data[i] > 127)
                {
                    rs[i] = (sbyte) (data[i] - 256);
                }
                else
                {
                    rs[i] = (sbyte) data[i];
                }
            }

            return rs;
        }

        public static byte[] SByteToByte(sbyte[] data)
        {
            byte[] rs = new byte[data.Length];
            // BlockCopy copies the raw bits, so -56 comes back as 200.
            Buffer.BlockCopy(data, 0, rs, 0, data.Length);
            return rs;
        }
    }
}
