/*
 * Ties protocol 20101 to request 10101, and that pair reaches TcpResp's code handling. The body is
 * then parsed by Model_cmd_newpeople_suc.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_newpeople_suc : TcpResp
    {
        public override int GetProtocol() { return 20101; }
		public override ushort GetMatchReqProtocol(){ return 10101; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_newpeople_suc().GetData(reader);
        }
    }
}
