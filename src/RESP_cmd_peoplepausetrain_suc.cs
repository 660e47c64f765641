/*
 * Maps reply 20251 to request 10251, and that pair reaches TcpResp's code handling.
 * Model_cmd_peoplepausetrain_suc then reads the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplepausetrain_suc : TcpResp
    {
        public override int GetProtocol() { return 20251; }
        public override ushort GetMatchReqProtocol() { return 10251; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplepausetrain_suc().GetData(reader);
        }
    }
}
