/*
 * Asks for one person's details under protocol 10121. The body is the base output followed by the
 * person id.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopleinfo_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }

        public override ushort GetProtocol()
        {
            return 10121; 
        }

        public REQ_cmd_peopleinfo_req(uint peopleid)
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
