/*
 * Protocol 20351 overrides no request match. After the header, Model_cmd_peoplechecklist_suc reads
 * the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplechecklist_suc : TcpResp
    {
        public override int GetProtocol() { return 20351; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplechecklist_suc().GetData(reader);
        }
    }
}
