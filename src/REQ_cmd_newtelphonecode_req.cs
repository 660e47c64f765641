/*
 * Wraps one telephone string in a user request. The constructor stores it, and Serialize writes it
 * with WriteString32 after the base fields.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_newtelphonecode_req : TcpUserRequest
    {
        public string Telphone
        {
            get;
            private set;
        }
        public override ushort GetProtocol()
        {
            return 10022;
        }

        public REQ_cmd_newtelphonecode_req(string telphone)
        {
            // The number is stored as given, with no format check.
            Telphone = telphone;
        }
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteString32(Telphone);
        }
    }
}
