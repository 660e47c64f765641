/*
 * Sends two 16-bit values, SoundValue and then EffectSound, to a Bluetooth device after the base
 * fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_up_sound : BluetoothRequest {

        public ushort SoundValue {
            get; private set;
        }

        public ushort EffectSound {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 25018;
        }

        /// <summary>
        /// The argument order matches the write order. Both parameters are ushort, so swapping them
        /// compiles and sends them swapped.
        /// </summary>
        public REQ_cmd_req_bt_up_sound(string mac, ushort soundValue, ushort effectSound) : base(mac) {
            SoundValue = soundValue;
            EffectSound = effectSound;
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            writer.WriteInt16(SoundValue);
            writer.WriteInt16(EffectSound);
        }
    }
}
