/*
 * Requests a person's earlier training info under protocol 10145. Serialize writes only the person
 * id after the base output.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopletrainoldinfo_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public override ushort GetProtocol()
        {
            return 10145;
        }

        /**
         * @param peopleid 人员id
         */
        public REQ_cmd_peopletrainoldinfo_req(uint peopleid)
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
