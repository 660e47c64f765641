/*
 * Protocol 20363 keeps the inherited request match; reply 20364 names 10361 instead.
 * Model_cmd_peopleeyelist_suc parses the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopleeyelist_suc : TcpResp
    {
        public override int GetProtocol() { return 20363; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopleeyelist_suc().GetData(reader);
        }
    }
}
