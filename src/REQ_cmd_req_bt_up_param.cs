/*
 * Sends Pupillarydis and then Jawdis to a Bluetooth device, each as a 16-bit value after the base
 * fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_up_param : BluetoothRequest {
        public ushort Pupillarydis {
            get; private set;
        }
        public ushort Jawdis {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 25013;
        }

        /// <summary>
        /// Both are ushort, so callers holding uint values, as REQ_cmd_newpeople_req stores them,
        /// must narrow them to 0–65535 first.
        /// </summary>
        public REQ_cmd_req_bt_up_param(string mac, ushort pupillarydis, ushort jawdis) : base(mac) {
            Pupillarydis = pupillarydis;
            Jawdis = jawdis;
        }

        public override void Serialize(DataStream  writer) {
            base.Serialize(writer);
            writer.WriteInt16(Pupillarydis);
            writer.WriteInt16(Jawdis);
        }
    }
}
