/*
 * A Bluetooth request with no payload. Serialize is overridden only to call the base, so the
 * output is the base data alone.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_training_results : BluetoothRequest {

        public override ushort GetProtocol() {
            return 25005;
        }

        public REQ_cmd_req_bt_training_results(string mac) : base(mac) {
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
        }
    }
}
