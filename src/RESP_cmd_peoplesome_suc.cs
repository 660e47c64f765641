/*
 * Maps protocol 20301 to request 10301, shared with 20302. After the header,
 * Model_cmd_peoplesome_suc parses the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplesome_suc : TcpResp
    {
        public override int GetProtocol() { return 20301; }
        public override ushort GetMatchReqProtocol() { return 10301; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplesome_suc().GetData(reader);
        }
    }
}
