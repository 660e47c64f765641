/*
 * Sends a new name string to the Bluetooth device at mac. The constructor stores it, and Serialize
 * writes it with WriteString32 after the base fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_change_devicename : BluetoothRequest {

        public string Name {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 25007;
        }

        public REQ_cmd_req_bt_change_devicename(string mac, string name) : base(mac) {
            Name = name;
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            writer.WriteString32(Name);
        }
    }
}
