/*
 * Sends two unsigned settings, Voicecontrol and then Keyboardcontrol, to a Bluetooth device. Both
 * are written with WriteInt32 after the base fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_changeinputcontrol : BluetoothRequest {
        public uint Voicecontrol {
            get; private set;
        }
        public uint Keyboardcontrol {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 25020;
        }

        public REQ_cmd_req_bt_changeinputcontrol(string mac, uint voicecontrol, uint keyboardcontrol) : base(mac) {
            Voicecontrol = voicecontrol;
            Keyboardcontrol = keyboardcontrol;
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            // Voicecontrol is written first, so the receiving side must read the two values in
            // this order.
            writer.WriteInt32(Voicecontrol);
            writer.WriteInt32(Keyboardcontrol);
        }
    }
}
