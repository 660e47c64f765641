/*
 * Reads a Bluetooth response header: the base fields, then a 16-bit Index only when
 * NetConfig.B_VERSION_ID is 2 or more, and logs the protocol, index and current time.
 */
using System;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    public class BluetoothResp : Resp
    {
        public ushort Index { get; private set; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            if (NetConfig.B_VERSION_ID>=2)
            {
                Index = reader.ReadInt16();
            }
            Logger.Log($"protocol:{GetProtocol()},index:{Index},Curt:{GameTool.GetCurrentTimestamp()}");
        }
    }
}
