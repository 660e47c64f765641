/*
 * Binds protocol 20135 to request 10135. TcpResp consumes the header first, so
 * Model_cmd_peopletraindel_suc starts reading at the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopletraindel_suc : TcpResp
    {
        public override int GetProtocol() { return 20135; }
        public override ushort GetMatchReqProtocol() { return 10135; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopletraindel_suc().GetData(reader);
        }
    }
}
