/*
 * Reply 20012 is matched to request 10011, a request that reply 20011 also answers.
 * Model_cmd_register_err reads the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_register_err : TcpResp
    {
        public override int GetProtocol() { return 20012; }
        public override ushort GetMatchReqProtocol() { return 10011; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_register_err().GetData(reader);
        }
    }
}
