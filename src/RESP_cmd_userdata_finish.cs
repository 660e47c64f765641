/*
 * Protocol 20004 keeps the inherited request match. After the header, Model_cmd_userdata_finish
 * parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_userdata_finish : TcpResp
    {
        public override int GetProtocol() { return 20004; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_userdata_finish().GetData(reader);
        }
    }
}
