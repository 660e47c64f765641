/*
 * Sends one block of APK bytes to a Bluetooth device: a 16-bit Size, then the byte array through
 * WriteBytes.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_update_apking : BluetoothRequest {

        public ushort Size {
            get; private set;
        }

        public byte[] Bytes {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 25010;
        }

        /// <summary>
        /// Size and bytes are stored as passed. The array is held by reference, so changing its
        /// contents before Serialize changes what is sent.
        /// </summary>
        public REQ_cmd_req_bt_update_apking(string mac, ushort size, byte[] bytes) : base(mac) {
            Size = size;
            Bytes = bytes;
        }

        public override void Serialize(DataStream  writer) {
            base.Serialize(writer);
            writer.WriteInt16(Size);
            writer.WriteBytes(Bytes);
        }
    }
}
