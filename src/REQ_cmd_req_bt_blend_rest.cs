/*
 * Sends two unsigned values and three floats to a Bluetooth device: rhpicsize and picSelect
 * through WriteInt32, then degree, multiple and movetime through WriteFloat.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_blend_rest : BluetoothRequest {

        /// <summary>
        /// These are public fields, not private-set properties. Any code holding the request can
        /// change them before Serialize runs, and the changed values are what get written.
        /// </summary>
        public uint rhpicsize;
        public uint picSelect;
        public float degree;
        public float multiple;
        public float movetime;

        public override ushort GetProtocol() {
            return 25023;
        }

        public REQ_cmd_req_bt_blend_rest(string mac, uint rhps, uint pic, float degree,float multiple, float movetime) : base(mac) {
            this.rhpicsize = rhps;
            this.picSelect = pic;
            this.degree = degree;
            this.multiple = multiple;
            this.movetime = movetime;
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            writer.WriteInt32(rhpicsize);
            writer.WriteInt32(picSelect);
            writer.WriteFloat(degree);
            writer.WriteFloat(multiple);
            writer.WriteFloat(movetime);
        }
    }
}
