/*
 * Protocol 20331 is matched to request 10331, shared with 20332. Model_cmd_peoplecheck_suc parses
 * the body after the TcpResp header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplecheck_suc : TcpResp
    {
        public override int GetProtocol() { return 20331; }
        public override ushort GetMatchReqProtocol() { return 10331; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplecheck_suc().GetData(reader);
        }
    }
}
