/*
 * A Bluetooth request with no payload. Serialize only calls the base, so nothing beyond the base
 * data is written.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_request_training_param : BluetoothRequest {

        public override ushort GetProtocol() {
            return 25016;
        }

        public REQ_cmd_req_bt_request_training_param(string mac) : base(mac) {
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
        }
    }
}
