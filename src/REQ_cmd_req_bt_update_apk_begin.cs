/*
 * Sends an APK name and its length to a Bluetooth device: the name through WriteString32, then the
 * length through WriteUInt64.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_update_apk_begin : BluetoothRequest {
        public string APKName {
            get; private set;
        }

        public ulong APKLength {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 25009;
        }

        /// <summary>
        /// The apklenght parameter fills APKLength, and its ulong type carries lengths beyond the
        /// 32-bit range.
        /// </summary>
        public REQ_cmd_req_bt_update_apk_begin(string mac, string apkname, ulong apklenght) : base(mac) {
            APKName = apkname;
            APKLength = apklenght;
        }

        public override void Serialize(DataStream  writer) {
            base.Serialize(writer);
            writer.WriteString32(APKName);
            writer.WriteUInt64(APKLength);
        }
    }
}
