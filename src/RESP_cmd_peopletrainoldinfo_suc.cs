/*
 * Protocol 20145 keeps the inherited request match. Once the TcpResp header is read,
 * Model_cmd_peopletrainoldinfo_suc parses the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopletrainoldinfo_suc : TcpResp
    {
        public override int GetProtocol() { return 20145; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopletrainoldinfo_suc().GetData(reader);
        }
    }
}
