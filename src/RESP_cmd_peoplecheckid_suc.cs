/*
 * Maps protocol 20355 to request 10355. After the TcpResp header is read,
 * Model_cmd_peoplecheckid_suc parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplecheckid_suc : TcpResp
    {
        public override int GetProtocol() { return 20355; }
        public override ushort GetMatchReqProtocol() { return 10355; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplecheckid_suc().GetData(reader);
        }
    }
}
