/*
 * Ties protocol 20081 to request 10081. After the TcpResp header, Model_cmd_updateusertel_suc
 * parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
	public class RESP_cmd_updateusertel_suc : TcpResp
	{
        public override int GetProtocol() { return 20081; }
		public override ushort GetMatchReqProtocol() { return 10081; }
		public override void Deserialize(DataStream reader)
		{
			base.Deserialize(reader);
			model = new Model_cmd_updateusertel_suc().GetData(reader);
		}
	}
}
