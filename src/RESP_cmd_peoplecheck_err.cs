/*
 * Reply 20332 is matched to request 10331, a request that reply 20331 also answers.
 * Model_cmd_peoplecheck_err reads the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplecheck_err : TcpResp
    {
        public override int GetProtocol() { return 20332; }
        public override ushort GetMatchReqProtocol() { return 10331; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplecheck_err().GetData(reader);
        }
    }
}
