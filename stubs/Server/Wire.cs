// Part of the server and headset stand-ins: the app's wire format written independently of the
// app's own DataStream/DataHolder, so the two can be checked against each other byte for byte.
// Frame: u32 total length (counting its own 4 bytes), u16 protocol, u16 sub, u16 version, body
// (the app ends its own frames with CR LF; replies carry none, as list replies are read to the
// end). Integers and floats are big-endian; a string is a u32 UTF-8 byte count and the bytes.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Wire
{
    public class Writer
    {
        private readonly MemoryStream mStream = new MemoryStream();

        public Writer U16(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16BigEndian(b, (ushort)v); mStream.Write(b); return this; }
        public Writer U32(long v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteUInt32BigEndian(b, (uint)v); mStream.Write(b); return this; }
        public Writer I32(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32BigEndian(b, v); mStream.Write(b); return this; }
        public Writer U64(ulong v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteUInt64BigEndian(b, v); mStream.Write(b); return this; }
        public Writer F32(float v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteSingleBigEndian(b, v); mStream.Write(b); return this; }
        public Writer Raw(byte[] v) { mStream.Write(v); return this; }

        public Writer Str(string v)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(v ?? "");
            U32(bytes.Length);
            mStream.Write(bytes);
            return this;
        }

        public byte[] ToArray() => mStream.ToArray();

        /// <summary>A whole frame: length prefix, the three header words and the body.</summary>
        public static byte[] Frame(int protocol, int sub, int version, byte[] body)
        {
            var w = new Writer();
            w.U32(4 + 6 + body.Length).U16(protocol).U16(sub).U16(version).Raw(body);
            return w.ToArray();
        }
    }

    public class Reader
    {
        private readonly byte[] mData;
        private int mPos;

        public Reader(byte[] data, int offset = 0)
        {
            mData = data;
            mPos = offset;
        }

        private ReadOnlySpan<byte> Take(int n)
        {
            if (mPos + n > mData.Length)
                throw new EndOfStreamException();
            var span = new ReadOnlySpan<byte>(mData, mPos, n);
            mPos += n;
            return span;
        }

        public ushort U16() => BinaryPrimitives.ReadUInt16BigEndian(Take(2));
        public uint U32() => BinaryPrimitives.ReadUInt32BigEndian(Take(4));
        public int I32() => BinaryPrimitives.ReadInt32BigEndian(Take(4));
        public ulong U64() => BinaryPrimitives.ReadUInt64BigEndian(Take(8));
        public float F32() => BinaryPrimitives.ReadSingleBigEndian(Take(4));
        public string Str() => Encoding.UTF8.GetString(Take((int)U32()));
    }

    /// <summary>One received frame: its protocol (the first header word) and a reader over what follows the three header words.</summary>
    public class Frame
    {
        public ushort Protocol;
        public Reader Body;
        public byte[] Bytes;
    }

    /// <summary>Collects received bytes and cuts them into frames.</summary>
    public class FrameBuffer
    {
        private readonly List<byte> mBuffer = new List<byte>();

        public IEnumerable<Frame> Push(byte[] data, int count)
        {
            for (int i = 0; i < count; i++)
                mBuffer.Add(data[i]);
            while (mBuffer.Count >= 4)
            {
                int length = (int)BinaryPrimitives.ReadUInt32BigEndian(mBuffer.GetRange(0, 4).ToArray());
                if (length < 10 || mBuffer.Count < length)
                    yield break;
                byte[] bytes = mBuffer.GetRange(0, length).ToArray();
                mBuffer.RemoveRange(0, length);
                yield return new Frame { Protocol = BinaryPrimitives.ReadUInt16BigEndian(new ReadOnlySpan<byte>(bytes, 4, 2)), Body = new Reader(bytes, 10), Bytes = bytes };
            }
        }
    }

    /// <summary>CRC-32 (IEEE) as 8 upper-case hex digits, the format of the app's CRC32Tool.</summary>
    public static class Crc
    {
        public static string Of(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return (crc ^ 0xFFFFFFFF).ToString("X8");
        }
    }
}
