/*
 * Protocol 20365 overrides no request match, unlike 20366, which names 10365.
 * Model_cmd_peopleadjusteyelist_suc reads the body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopleadjusteyelist_suc : TcpResp
    {
        public override int GetProtocol() { return 20365; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopleadjusteyelist_suc().GetData(reader);
        }
    }
}
