/*
 * Reply 20202 is matched to request 10201, while reply 20201 keeps the inherited match.
 * Model_cmd_peoplerechargelist_over reads the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplerechargelist_over : TcpResp
    {
        public override int GetProtocol() { return 20202; }
        public override ushort GetMatchReqProtocol() { return 10201; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplerechargelist_over().GetData(reader);
        }
    }
}
