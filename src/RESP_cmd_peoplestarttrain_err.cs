/*
 * Reply 20242 is matched to request 10231, the same request as reply 20231.
 * Model_cmd_peoplestarttrain_err parses its body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplestarttrain_err : TcpResp
    {
        public override int GetProtocol() { return 20242; }
        public override ushort GetMatchReqProtocol() { return 10231; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplestarttrain_err().GetData(reader);
        }
    }
}
