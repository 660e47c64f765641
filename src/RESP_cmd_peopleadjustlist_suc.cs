/*
 * Protocol 20361 keeps the inherited request match. After the header,
 * Model_cmd_peopleadjustlist_suc parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopleadjustlist_suc : TcpResp
    {
        public override int GetProtocol() { return 20361; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopleadjustlist_suc().GetData(reader);
        }
    }
}
