using System;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Rebuilds frames from received chunks. A frame is a big-endian u32 total length that counts
    /// its own 4 bytes, then the payload. When IsFinished returns true, mRecvData holds the first
    /// buffered frame's payload (without the length) in a new array, and RemoveFromHead drops that
    /// frame.
    /// </summary>
    public class DataHolder
    {
        public byte[] mRecvData;
        private byte[] mBuffer = new byte[4096];
        private int mLength;
        private int mFrameLength;

        public void Reset()
        {
            mLength = 0;
            mFrameLength = 0;
            mRecvData = null;
        }

        /// <summary>
        /// Appends the first length bytes of data.
        /// </summary>
        public void PushData(byte[] data, int length)
        {
            if (mLength + length > mBuffer.Length)
            {
                Array.Resize(ref mBuffer, Math.Max(mBuffer.Length * 2, mLength + length));
            }
            Buffer.BlockCopy(data, 0, mBuffer, mLength, length);
            mLength += length;
        }

        public bool IsFinished()
        {
            if (mLength < 4)
            {
                return false;
            }
            int frameLength = (mBuffer[0] << 24) | (mBuffer[1] << 16) | (mBuffer[2] << 8) | mBuffer[3];
            if (mLength < frameLength)
            {
                return false;
            }
            mRecvData = new byte[frameLength - 4];
            Buffer.BlockCopy(mBuffer, 4, mRecvData, 0, mRecvData.Length);
            mFrameLength = frameLength;
            return true;
        }

        public void RemoveFromHead()
        {
            mLength -= mFrameLength;
            Buffer.BlockCopy(mBuffer, mFrameLength, mBuffer, 0, mLength);
            mFrameLength = 0;
        }
    }
}
