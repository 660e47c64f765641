/*
 * Sends an Index and an Orientation string to a Bluetooth device, written with WriteInt16 and then
 * WriteString32 after the base fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_e_orientation : BluetoothRequest {
        public ushort Index {
            get; private set;
        }
        public string Orientation {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 25003;
        }

        /// <summary>
        /// Index is a ushort, so its values run from 0 to 65535.
        /// </summary>
        public REQ_cmd_req_bt_e_orientation(string mac, ushort index, string orientation) : base(mac) {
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
