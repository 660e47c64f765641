/*
 * A payload-free Bluetooth request; what it sends is just what the inherited Serialize writes.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_eye_pos_sure : BluetoothRequest {

        public override ushort GetProtocol() {
            return 25025;
        }

        public REQ_cmd_req_bt_eye_pos_sure(string mac) : base(mac) {
        }
    }
}
