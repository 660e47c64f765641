/*
 * A Bluetooth request that carries no payload and uses the inherited Serialize.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_stereo_ckeck_end : BluetoothRequest {

        public override ushort GetProtocol() {
            return 25026;
        }

        public REQ_cmd_req_bt_stereo_ckeck_end(string mac) :base(mac) {
        }
    }
}
