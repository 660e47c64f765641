/*
 * Reply 20172 is matched to request 10171, while reply 20171 keeps the inherited match.
 * Model_cmd_peopleronghelist_over parses the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopleronghelist_over : TcpResp
    {
        public override int GetProtocol() { return 20172; }
        public override ushort GetMatchReqProtocol() { return 10171; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopleronghelist_over().GetData(reader);
        }
    }
}
