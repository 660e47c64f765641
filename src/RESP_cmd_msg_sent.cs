/*
 * Handles protocol 20003 and keeps the inherited request match. After the header,
 * Model_cmd_msg_sent reads the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_msg_sent : TcpResp
    {
        public override int GetProtocol() { return 20003; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
			model = new Model_cmd_msg_sent().GetData(reader);
        }
    }
}
