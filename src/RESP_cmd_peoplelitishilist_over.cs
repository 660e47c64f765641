/*
 * Reply 20182 is matched to request 10181, while reply 20181 keeps the inherited match.
 * Model_cmd_peoplelitishilist_over reads the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplelitishilist_over : TcpResp
    {
        public override int GetProtocol() { return 20182; }
        public override ushort GetMatchReqProtocol() { return 10181; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplelitishilist_over().GetData(reader);
        }
    }
}
