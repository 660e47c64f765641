/*
 * A Bluetooth request with no fields of its own. Its Serialize override only calls the base, so it
 * writes just the base data.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_get_sound : BluetoothRequest {

        public override ushort GetProtocol() {
            return 25019;
        }

        public REQ_cmd_req_bt_get_sound(string mac) : base(mac) {
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
        }
    }
}
