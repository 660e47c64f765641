/*
 * Sends a 16-bit running state to a Bluetooth device, built either from a raw ushort or from a
 * RUNNING_STATE value.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_running_state : BluetoothRequest {

        public ushort State {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 25006; 
        }

        public REQ_cmd_req_bt_running_state(string mac, ushort state) : base(mac) {
            State = state;
        }

        /// <summary>
        /// The enum goes through int to ushort, so a member whose value is 3 sends 3, the same as
        /// the raw constructor given 3.
        /// </summary>
        public REQ_cmd_req_bt_running_state(string mac, RUNNING_STATE state): base(mac) {
            State = ((ushort)((int)state));
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            writer.WriteInt16(State);
        }
    }
}
