/*
 * Reply 20352 is matched to request 10351, while reply 20351 keeps the inherited match.
 * Model_cmd_peoplechecklist_over parses the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplechecklist_over : TcpResp
    {
        public override int GetProtocol() { return 20352; }
        public override ushort GetMatchReqProtocol() { return 10351; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplechecklist_over().GetData(reader);
        }
    }
}
