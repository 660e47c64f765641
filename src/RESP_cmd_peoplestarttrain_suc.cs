/*
 * Binds protocol 20231 to request 10231, which reply 20242 also names. The header is read first,
 * then Model_cmd_peoplestarttrain_suc parses the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplestarttrain_suc : TcpResp
    {
        public override int GetProtocol() { return 20231; }
        public override ushort GetMatchReqProtocol() { return 10231; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplestarttrain_suc().GetData(reader);
        }
    }
}
