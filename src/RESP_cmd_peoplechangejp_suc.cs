/*
 * Binds protocol 20371 to request 10371. The header is read first, then
 * Model_cmd_peoplechangejp_suc parses the remaining body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplechangejp_suc : TcpResp
    {
        public override int GetProtocol() { return 20371; }
        public override ushort GetMatchReqProtocol() { return 10371; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplechangejp_suc().GetData(reader);
        }
    }
}
