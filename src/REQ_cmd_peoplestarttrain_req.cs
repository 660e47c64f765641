/*
 * Starts training for a person under protocol 10231. Serialize writes the person id and then the
 * mac string after the base output.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplestarttrain_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public string mac { get; private set; }

        public override ushort GetProtocol()
        {
            return 10231;
        }

        public REQ_cmd_peoplestarttrain_req(uint peopleid, string mac)
        {
            this.peopleid = peopleid;
            this.mac = mac;
        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(this.peopleid);
            writer.WriteString32(this.mac);
        }
    }
}
