/*
 * Protocol 20091 overrides no request match. Model_cmd_peoplelist_suc parses the body after the
 * TcpResp header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplelist_suc : TcpResp
	{
        public override int GetProtocol() { return 20091; }
		public override void Deserialize(DataStream reader)
		{
			base.Deserialize(reader);
			model = new Model_cmd_peoplelist_suc().GetData(reader);
		}
	}
}
