/*
 * Reply 20112 is matched to request 10111, a request that reply 20111 also answers.
 * Model_cmd_peopleupdate_err reads the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopleupdate_err : TcpResp
    {
        public override int GetProtocol() { return 20112; }
        public override ushort GetMatchReqProtocol() { return 10111; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopleupdate_err().GetData(reader);
        }
    }
}
