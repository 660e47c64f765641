/*
 * Maps reply 20131 to request 10131, and that pair reaches TcpResp's code handling.
 * Model_cmd_peopletrainchange_suc then reads the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopletrainchange_suc : TcpResp
    {
        public override int GetProtocol() { return 20131; }
        public override ushort GetMatchReqProtocol() { return 10131; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopletrainchange_suc().GetData(reader);
        }
    }
}
