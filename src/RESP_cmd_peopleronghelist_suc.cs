/*
 * Protocol 20171 keeps the inherited request match. Model_cmd_peopleronghelist_suc parses the body
 * once the header is read.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopleronghelist_suc : TcpResp
    {
        public override int GetProtocol() { return 20171; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopleronghelist_suc().GetData(reader);
        }
    }
}
