/*
 * Reply 20192 is matched to request 10191, while reply 20191 keeps the inherited match.
 * Model_cmd_peopletrainlist_over reads the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopletrainlist_over : TcpResp
    {
        public override int GetProtocol() { return 20192; }
        public override ushort GetMatchReqProtocol() { return 10191; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopletrainlist_over().GetData(reader);
        }
    }
}
