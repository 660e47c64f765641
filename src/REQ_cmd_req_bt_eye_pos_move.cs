/*
 * A Bluetooth request with no payload; it inherits the base Serialize, since none is overridden
 * here.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_eye_pos_move : BluetoothRequest {

        public override ushort GetProtocol() {
            return 25024;
        }

        public REQ_cmd_req_bt_eye_pos_move(string mac) : base(mac) {
        }
    }
}
