/*
 * Asks for a person's current training info under protocol 10451. The body is the base output
 * followed by the person id.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopletraininginfo_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public override ushort GetProtocol()
        {
            return 10451;
        }

        public REQ_cmd_peopletraininginfo_req(uint peopleid)
        {
            this.peopleid = peopleid;
        }


        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(this.peopleid);
        }
    }
}
