/*
 * Protocol 20181 keeps the inherited request match. Once the header is consumed,
 * Model_cmd_peoplelitishilist_suc parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplelitishilist_suc : TcpResp
    {
        public override int GetProtocol() { return 20181; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplelitishilist_suc().GetData(reader);
        }
    }
}
