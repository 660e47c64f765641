/*
 * Maps protocol 20221 to request 10221. base.Deserialize reads the header first, then
 * Model_cmd_peopletrainup_suc parses the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopletrainup_suc : TcpResp
    {
        public override int GetProtocol() { return 20221; }
        public override ushort GetMatchReqProtocol() { return 10221; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopletrainup_suc().GetData(reader);
        }
    }
}
