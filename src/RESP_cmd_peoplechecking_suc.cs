/*
 * Reply 20335 is matched to request 10335. Its body is parsed with Model_cmd_peoplecheck_suc, the
 * same model class that reply 20331 uses.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplechecking_suc : TcpResp
    {
        public override int GetProtocol() { return 20335; }
        public override ushort GetMatchReqProtocol() { return 10335; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplecheck_suc().GetData(reader);
        }
    }
}
