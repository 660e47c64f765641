/*
 * Sends one unsigned dominanteye value to a Bluetooth device, written with WriteInt32 after the
 * base fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_changeYSY : BluetoothRequest {
        public uint dominanteye {
            get;private set;
        }

        public override ushort GetProtocol() {
            return 25021;
        }

        /// <summary>
        /// The this. prefix separates the property from the parameter with the same name.
        /// </summary>
        public REQ_cmd_req_bt_changeYSY(string mac,uint dominanteye) : base(mac) {
            this.dominanteye = dominanteye;
        }

        public override void Serialize(DataStream  writer) {
            base.Serialize(writer);
            writer.WriteInt32(dominanteye);
        }
    }
}
