/*
 * Binds protocol 20261 to request 10261. TcpResp reads the header first, so
 * Model_cmd_userapparatus_suc begins at the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_userapparatus_suc : TcpResp
    {
        public override int GetProtocol() { return 20261; }
        public override ushort GetMatchReqProtocol() { return 10261; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_userapparatus_suc().GetData(reader);
        }
    }
}
