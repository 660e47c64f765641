/*
 * Protocol 20201 overrides no request match. After the header, Model_cmd_peoplerechargelist_suc
 * reads the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplerechargelist_suc : TcpResp
    {
        public override int GetProtocol() { return 20201; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplerechargelist_suc().GetData(reader);
        }
    }
}
