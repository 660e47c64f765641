/*
 * Maps reply 20271 to request 10271, and that pair reaches TcpResp's code handling.
 * Model_cmd_userapparatusdel_suc then reads the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_userapparatusdel_suc : TcpResp
    {
        public override int GetProtocol() { return 20271; }
        public override ushort GetMatchReqProtocol() { return 10271; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_userapparatusdel_suc().GetData(reader);
        }
    }
}
