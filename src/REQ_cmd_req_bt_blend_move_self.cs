/*
 * Builds a Bluetooth request for the device at mac that carries a move time and red and blue begin
 * and end X values. All five are written as floats after the base fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_blend_move_self:BluetoothRequest  {
        public float MoveTime {
            get; private set;
        }
        public float RedBeginX {
            get; private set;
        }
        public float RedEndX {
            get; private set;
        }
        public float BlueBeginX {
            get; private set;
        }
        public float BlueEndX {
            get; private set;
        }

        /// <summary>
        /// mac goes to the BluetoothRequest constructor. The five floats are stored and later
        /// written in argument order: time, red begin, red end, blue begin, blue end.
        /// </summary>
        public REQ_cmd_req_bt_blend_move_self(string mac, float time, float redBX, float redEX, float blueBX, float blueEX ) : base(mac) {
            MoveTime = time;
            RedBeginX = redBX;
            RedEndX = redEX;
            BlueBeginX = blueBX;
            BlueEndX = blueEX;
        }

        public override ushort GetProtocol() {
            return 25022;
        }

        public override void Serialize(DataStream  writer) {
            base.Serialize(writer);
            writer.WriteFloat(MoveTime);
            writer.WriteFloat(RedBeginX);
            writer.WriteFloat(RedEndX);
            writer.WriteFloat(BlueBeginX);
            writer.WriteFloat(BlueEndX);
        }
    }
}
