/*
 * Reply 20142 is matched to request 10141, while reply 20141 keeps the inherited match.
 * Model_cmd_peopletraininfo_over reads the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopletraininfo_over : TcpResp
    {
        public override int GetProtocol() { return 20142; }
        public override ushort GetMatchReqProtocol() { return 10141; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopletraininfo_over().GetData(reader);
        }
    }
}
