/*
 * Sends a count of seconds to a Bluetooth device as one 16-bit value after the base fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_please_wait_seconds : BluetoothRequest {

        /// <summary>
        /// A ushort, so the count runs from 0 to 65535.
        /// </summary>
        public ushort Seconds {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 25017;
        }

        public REQ_cmd_req_bt_please_wait_seconds(string mac, ushort seconds) : base(mac) {
            Seconds = seconds;
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            writer.WriteInt16(Seconds);
        }
    }
}
