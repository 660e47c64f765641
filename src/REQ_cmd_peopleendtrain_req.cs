/*
 * Carries a person id, a mac string and a state value under protocol 10241. Serialize writes them
 * after the base output in that order: integer, string, integer.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopleendtrain_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public string mac { get; private set; }
        public uint state { get; private set; }

        public override ushort GetProtocol()
        {
            return 10241;
        }

        public REQ_cmd_peopleendtrain_req(uint peopleid, string mac,uint state)
        {
            this.peopleid = peopleid;
            this.mac = mac;
            this.state = state;
        }

        /// <summary>
        /// The field order here is the wire order, so the string always sits between the two
        /// integers.
        /// </summary>
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(this.peopleid);
            writer.WriteString32(this.mac);
            writer.WriteInt32(this.state);
        }
    }
}
