/*
 * Reply 20102 is matched to request 10101, the same request as reply 20101.
 * Model_cmd_newpeople_err reads its body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
	public class RESP_cmd_newpeople_err : TcpResp {
		public override int GetProtocol() {
			return 20102;
		}
		public override ushort GetMatchReqProtocol() {
			return 10101;
		}
		public override void Deserialize(DataStream reader) {
			base.Deserialize(reader);
			model = new Model_cmd_newpeople_err().GetData(reader);
		}
	}
}
