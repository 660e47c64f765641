/*
 * Reply 20452 is matched to request 10451, while reply 20451 keeps the inherited match.
 * Model_cmd_peopletraininginfo_over parses the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopletraininginfo_over : TcpResp
    {
        public override int GetProtocol() { return 20452; }
        public override ushort GetMatchReqProtocol() { return 10451; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopletraininginfo_over().GetData(reader);
        }
    }
}
