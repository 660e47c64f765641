/*
 * Sends the Crc32 value as a string rather than a number, written with WriteString32 after the
 * base fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_update_apk_end : BluetoothRequest {
        public string Crc32 {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 25011;
        }

        public REQ_cmd_req_bt_update_apk_end(string mac, string crc32) : base(mac) {
            Crc32 = crc32;
        }

        public override void Serialize(DataStream  writer) {
            base.Serialize(writer);
            writer.WriteString32(Crc32);
        }
    }
}
