/*
 * Reply 20146 is matched to request 10145, while reply 20145 keeps the inherited match.
 * Model_cmd_peopletrainoldinfo_over parses the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopletrainoldinfo_over : TcpResp
    {
        public override int GetProtocol() { return 20146; }
        public override ushort GetMatchReqProtocol() { return 10145; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopletrainoldinfo_over().GetData(reader);
        }
    }
}
