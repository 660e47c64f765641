/*
 * Binds reply 20321 to request 10321. The header is read first, then Model_cmd_peopledel_suc
 * parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopledel_suc : TcpResp
    {
        public override int GetProtocol() { return 20321; }
        public override ushort GetMatchReqProtocol() { return 10321; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopledel_suc().GetData(reader);
        }
    }
}
