using System.IO;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Standard CRC-32 (IEEE 802.3: reflected polynomial 0xEDB88320, initial value 0xFFFFFFFF,
    /// final XOR 0xFFFFFFFF) of a file's bytes, as 8 upper-case hex digits with leading zeros.
    /// The ASCII bytes "123456789" give "CBF43926"; an empty file gives "00000000"; a missing file
    /// gives "" (VersionCtr logs it for an apkA that was never downloaded).
    /// </summary>
    public static class CRC32Tool
    {
        private static readonly uint[] sTable = CreateTable();

        public static string GetFileCRC32(string path)
        {
            if (!File.Exists(path))
                return string.Empty;
            uint crc = 0xFFFFFFFF;
            byte[] buffer = new byte[8192];
            using (FileStream fs = File.OpenRead(path))
            {
                int count;
                while ((count = fs.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        crc = sTable[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
                    }
                }
            }
            return (crc ^ 0xFFFFFFFF).ToString("X8");
        }

        private static uint[] CreateTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
