/*
 * Sends this process's local clock reading to a Bluetooth device. The date and time are read once
 * at construction and written as seven unsigned values after the base fields.
 */
namespace MyopiaControl.Scripts {
    public class REQ_cmd_req_bt_connected_confirmed : BluetoothRequest {
        public uint year;
        public uint month;
        public uint day;
        public uint hourOfDay;
        public uint minute;
        public uint second;
        public uint millisecond;

        public override ushort GetProtocol() {
            return 25000;
        }

        public REQ_cmd_req_bt_connected_confirmed(string mac) : base(mac) {
            // DateTime.Now is read only here, so a request built now and serialized later still
            // carries its construction time. Example: at 14:05:09.250 local time it stores
            // hourOfDay 14, minute 5, second 9 and millisecond 250; Hour runs 0–23 and Month runs
            // 1–12.
            System.DateTime now = System.DateTime.Now;
            this.year = (uint)now.Year;
            this.month = (uint)now.Month;
            this.day = (uint)now.Day;
            this.hourOfDay = (uint)now.Hour;
            this.minute = (uint)now.Minute;
            this.second = (uint)now.Second;
            this.millisecond = (uint)now.Millisecond;
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            writer.WriteInt32( year );
            writer.WriteInt32( month );
            writer.WriteInt32( day );
            writer.WriteInt32( hourOfDay );
            writer.WriteInt32( minute );
            writer.WriteInt32( second );
            writer.WriteInt32( millisecond );
        }
    }
}
