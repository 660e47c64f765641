/*
 * Binds protocol 20041 to request 10041. The header is read first, then Model_cmd_userinfo_suc
 * parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_userinfo_suc : TcpResp
    {
        public override int GetProtocol() { return 20041; }
        public override ushort GetMatchReqProtocol() { return 10041; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_userinfo_suc().GetData(reader);
        }
    }
}
