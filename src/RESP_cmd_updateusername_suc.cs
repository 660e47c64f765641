/*
 * Ties protocol 20051 to request 10051. After the TcpResp header, Model_cmd_updateusername_suc
 * parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
	public class RESP_cmd_updateusername_suc : TcpResp
	{
        public override int GetProtocol() { return 20051; }
		public override ushort GetMatchReqProtocol() { return 10051; }
		public override void Deserialize(DataStream reader)
		{
			base.Deserialize(reader);
			model = new Model_cmd_updateusername_suc().GetData(reader);
		}
	}
}
