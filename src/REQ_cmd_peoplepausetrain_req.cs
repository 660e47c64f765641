/*
 * Sends protocol 10251 with only a person id, written after the base output.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplepausetrain_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }

        public override ushort GetProtocol()
        {
            return 10251;
        }

        public REQ_cmd_peoplepausetrain_req(uint peopleid)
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
