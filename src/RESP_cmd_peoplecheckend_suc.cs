/*
 * Maps protocol 20345 to request 10345. base.Deserialize consumes the header first, so
 * Model_cmd_peoplecheckend_suc starts reading at the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplecheckend_suc : TcpResp
    {
        public override int GetProtocol() { return 20345; }
        public override ushort GetMatchReqProtocol() { return 10345; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplecheckend_suc().GetData(reader);
        }
    }
}
