using System;
using System.IO;
using System.Text;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Reader and writer over one byte buffer, with separate read and write positions that both
    /// start at 0. A stream built on a given buffer reads it from the start, and writes fill it
    /// from the start without growing it. In big-endian mode every integer and float goes most
    /// significant byte first. A String32 is a u32 UTF-8 byte count followed by the bytes, with no
    /// terminator. Reading past the end throws EndOfStreamException.
    /// </summary>
    public class DataStream
    {
        private MemoryStream mStream;
        private bool mBEMode;
        private long mReadPos;
        private long mWritePos;

        public DataStream(bool isBigEndian)
        {
            mStream = new MemoryStream();
            mBEMode = isBigEndian;
        }

        public DataStream(byte[] buffer, bool isBigEndian)
        {
            mStream = new MemoryStream(buffer);
            mBEMode = isBigEndian;
        }

        public bool IsEnd
        {
            get { return mReadPos >= mStream.Length; }
        }

        public byte[] ToByteArray()
        {
            return mStream.ToArray();
        }

        public void WriteRaw(byte[] bytes)
        {
            mStream.Position = mWritePos;
            mStream.Write(bytes, 0, bytes.Length);
            mWritePos = mStream.Position;
        }

        public void WriteBytes(byte[] bytes)
        {
            WriteRaw(bytes);
        }

        public void WriteInt16(ushort value)
        {
            WriteValue(BitConverter.GetBytes(value));
        }

        public void WriteInt32(uint value)
        {
            WriteValue(BitConverter.GetBytes(value));
        }

        public void WriteSInt32(int value)
        {
            WriteValue(BitConverter.GetBytes(value));
        }

        public void WriteUInt64(ulong value)
        {
            WriteValue(BitConverter.GetBytes(value));
        }

        public void WriteFloat(float value)
        {
            WriteValue(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// A null string is written as an empty one.
        /// </summary>
        public void WriteString32(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            WriteInt32((uint)bytes.Length);
            WriteRaw(bytes);
        }

        public ushort ReadInt16()
        {
            return BitConverter.ToUInt16(ReadValue(2), 0);
        }

        public uint ReadInt32()
        {
            return BitConverter.ToUInt32(ReadValue(4), 0);
        }

        public int ReadSInt32()
        {
            return BitConverter.ToInt32(ReadValue(4), 0);
        }

        public float ReadFloat()
        {
            return BitConverter.ToSingle(ReadValue(4), 0);
        }

        public string ReadString32()
        {
            uint length = ReadInt32();
            return Encoding.UTF8.GetString(ReadRaw(length));
        }

        private void WriteValue(byte[] bytes)
        {
            if (mBEMode == BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            WriteRaw(bytes);
        }

        private byte[] ReadValue(int size)
        {
            byte[] bytes = ReadRaw((uint)size);
            if (mBEMode == BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        private byte[] ReadRaw(uint count)
        {
            if (mReadPos + count > mStream.Length)
            {
                throw new EndOfStreamException();
            }
            byte[] bytes = new byte[count];
            mStream.Position = mReadPos;
            mStream.Read(bytes, 0, bytes.Length);
            mReadPos += count;
            return bytes;
        }
    }
}
