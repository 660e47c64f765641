/*
 * Protocol 20141 overrides no request match. After the header, Model_cmd_peopletraininfo_suc
 * parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopletraininfo_suc : TcpResp
    {
        public override int GetProtocol() { return 20141; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopletraininfo_suc().GetData(reader);
        }
    }
}
