/*
 * Sends one float, ld, to a Bluetooth device. The class has no access modifier, so it is internal
 * and can be used only within its assembly.
 */
namespace MyopiaControl.Scripts
{
    class REQ_cmd_req_bt_nrapra_check : BluetoothRequest
    {
        public float ld
        {
            get;
            private set;
        }
        public override ushort GetProtocol ()
        {
            return 25029;
        }
        public REQ_cmd_req_bt_nrapra_check (string mac,float ld) : base (mac)
        {
            this.ld = ld;
        }

        public override void Serialize (DataStream writer)
        {
            base.Serialize (writer);
            writer.WriteFloat (ld);
        }
    }
}
