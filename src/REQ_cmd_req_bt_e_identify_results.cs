/*
 * Sends an Index and an Orientation string to a Bluetooth device: the 16-bit Index through
 * WriteInt16, then the string through WriteString32.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_e_identify_results : BluetoothRequest {
        public ushort Index {
            get; private set;
        }
        public string Orientation {
            get; private set;
        }

        /// <summary>
        /// The payload layout is the same as REQ_cmd_req_bt_e_orientation; only this protocol
        /// number, 25004, tells the two apart.
        /// </summary>
        public override ushort GetProtocol() {
            return 25004;
        }

        public REQ_cmd_req_bt_e_identify_results(string mac, ushort index, string orientation) : base(mac) {
            Index = index;
            Orientation = orientation;
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            writer.WriteInt16( Index );
            writer.WriteString32( Orientation );
        }
    }
}
