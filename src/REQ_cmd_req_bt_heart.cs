/*
 * A Bluetooth request with no payload of its own, set apart only by protocol 24998.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_heart : BluetoothRequest {

        public override ushort GetProtocol() {
            return 24998;
        }

        public REQ_cmd_req_bt_heart(string mac) : base(mac) {
        }
    }
}
