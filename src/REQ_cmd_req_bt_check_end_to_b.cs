/*
 * Sends a person id and a CheckIndex to a Bluetooth device as two WriteInt32 values after the base
 * fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_check_end_to_b : BluetoothRequest {

        public uint peopleid {
            get;private set;
        }
        public uint CheckIndex {
            get; private set;
        }

        public override ushort GetProtocol() {
            return 25030;
        }

        /// <summary>
        /// pid fills peopleid and checkindex fills CheckIndex; the write order matches this
        /// argument order.
        /// </summary>
        public REQ_cmd_req_bt_check_end_to_b(string mac,uint pid,uint checkindex) : base(mac) {
            peopleid = pid;
            CheckIndex = checkindex;
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            writer.WriteInt32(peopleid);
            writer.WriteInt32(CheckIndex);
        }
    }
}
