/*
 * Maps protocol 20061 to request 10061, shared with 20062. Model_cmd_updateuserpwd_suc parses the
 * body after the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
	public class RESP_cmd_updateuserpwd_suc : TcpResp
	{
        public override int GetProtocol() { return 20061; }
		public override ushort GetMatchReqProtocol() { return 10061; }
		public override void Deserialize(DataStream reader)
		{
			base.Deserialize(reader);
			model = new Model_cmd_updateuserpwd_suc().GetData(reader);
		}
	}
}
