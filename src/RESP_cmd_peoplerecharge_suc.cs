/*
 * Binds protocol 20211 to request 10211. The header is read first, then
 * Model_cmd_peoplerecharge_suc parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplerecharge_suc : TcpResp
    {
        public override int GetProtocol() { return 20211; }
        public override ushort GetMatchReqProtocol() { return 10211; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplerecharge_suc().GetData(reader);
        }
    }
}
