/*
 * Ties protocol 20071 to request 10071. After the TcpResp header, Model_cmd_updateuserface_suc
 * parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
	public class RESP_cmd_updateuserface_suc : TcpResp
	{
        public override int GetProtocol() { return 20071; }
		public override ushort GetMatchReqProtocol() { return 10071; }
		public override void Deserialize(DataStream reader)
		{
			base.Deserialize(reader);
			model = new Model_cmd_updateuserface_suc().GetData(reader);
		}
	}
}
