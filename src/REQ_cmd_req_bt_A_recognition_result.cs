/*
 * Builds protocol 0x61B4, a Bluetooth request carrying one 16-bit orientation value after the
 * common header.
 */
using UnityEngine;
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_req_bt_A_recognition_result : BluetoothRequest
    {
        public ushort Orientation { get; private set; }

        public override ushort GetProtocol()
        {
            return 0x61B4;
        }

        public REQ_cmd_req_bt_A_recognition_result(string mac,ushort orientation) : base(mac)
        {
            Orientation = orientation;
        }
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            // Appended after the base fields and MAC, so the receiver reads it last.
            writer.WriteInt16(Orientation);
            
        }
    }
}
