/*
 * Sends a 16-bit Update value and then a Content string to a Bluetooth device, after the base
 * fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_is_need_update : BluetoothRequest {

        public ushort Update {
            get; private set;
        }
        public string Content {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 25008;
        }

        /// <summary>
        /// Both values are stored as given, and a null content is passed unchanged to
        /// WriteString32.
        /// </summary>
        public REQ_cmd_req_bt_is_need_update(string mac, ushort update, string content) : base(mac) {
            Update = update;
            Content = content;
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            writer.WriteInt16(Update);
            writer.WriteString32(Content);
        }
    }
}
