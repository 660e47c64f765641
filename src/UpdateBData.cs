/*
 * Streams a byte array in chunks of at most 256 bytes to the target named by Mac, sending one
 * chunk each time accumulated frame time reaches 0.1 seconds, then sends an end request carrying
 * Crc32. Instances come from a shared pool: call Get, then Init, call Update every frame until it
 * returns false, then Put to clear the instance and return it.
 */
using System;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class UpdateBData
    {
        public static readonly SQThreadSafePool<UpdateBData> Pool = new SQThreadSafePool<UpdateBData>(10, 5);
        private float mDiffMaxTime = 0.1f;
        private float mTempTime;

        private static readonly ushort MaxSize = 256;
        public string Mac { get; private set; }
        public byte[] TotalBytes { get; private set; }
        public string Crc32 { get; private set; }
        public int CurByteIndex { get; private set; }
        public int TotalBytesLength { get; private set; }

        public static UpdateBData Get()
        {
            return Pool.Get();
        }

        public void Put()
        {
            Dispose();
            Pool.Put(this);
        }

        /// <summary>
        /// Init must run before Update. TotalBytes must not be null because its Length is read
        /// here. It returns this so it can chain after Get.
        /// </summary>
        public UpdateBData Init(string mac, byte[] totalbytes, string crc32)
        {
            Mac = mac;
            TotalBytes = totalbytes;
            Crc32 = crc32;
            CurByteIndex = 0;
            TotalBytesLength = TotalBytes.Length;
            return this;
        }

        public bool Update()
        {
            mTempTime += Time.deltaTime;
            if (mTempTime >= mDiffMaxTime)
            {
                // Subtracting instead of zeroing keeps the overshoot, so slow frames do not
                // stretch the average interval. At most one chunk is sent per call.
                mTempTime -= mDiffMaxTime;

                var leftBytesCount = TotalBytesLength - CurByteIndex;
                // Example: with 600 bytes, the chunks are 256, 256 and 88. The third call sets
                // CurByteIndex to 600 and takes the end branch.
                var sendBytesCount = (ushort) (MaxSize >= leftBytesCount ? leftBytesCount : MaxSize);
                var sendBytes = new byte[sendBytesCount];
                Array.Copy(TotalBytes, CurByteIndex, sendBytes, 0, sendBytesCount);
                new REQ_cmd_req_bt_update_apking(Mac, sendBytesCount, sendBytes).Send();

                CurByteIndex += sendBytesCount;

                if (CurByteIndex >= TotalBytesLength)
                {
                    //结束
                    new REQ_cmd_req_bt_update_apk_end(Mac, Crc32).Send();
                    return false;
                }
                else
                {
                    //继续发送
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Clears the payload and progress. Put calls this before returning the instance to the
        /// pool.
        /// </summary>
        public void Dispose()
        {
            if (TotalBytes != null)
                TotalBytes = null;
            Mac = string.Empty;
            CurByteIndex = 0;
            TotalBytesLength = 0;
        }
    }
}
