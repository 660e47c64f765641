/*
 * Reply 20092 is matched to request 10091, while reply 20091 keeps the inherited match.
 * Model_cmd_peoplelist_over reads its body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplelist_over : TcpResp
	{
        public override int GetProtocol() { return 20092; }
		public override ushort GetMatchReqProtocol() { return 10091; }
		public override void Deserialize(DataStream reader)
		{
			base.Deserialize(reader);
			model = new Model_cmd_peoplelist_over().GetData(reader);
		}
	}
}
