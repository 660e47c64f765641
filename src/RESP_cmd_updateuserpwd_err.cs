/*
 * Reply 20062 is matched to request 10061, a request that reply 20061 also answers.
 * Model_cmd_updateuserpwd_err reads the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_updateuserpwd_err : TcpResp
    {
        public override int GetProtocol() { return 20062; }
        public override ushort GetMatchReqProtocol() { return 10061; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_updateuserpwd_err().GetData(reader);
        }
    }
}
