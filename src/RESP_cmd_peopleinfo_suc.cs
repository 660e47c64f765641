/*
 * Ties reply 20121 to request 10121. After index, timestamp and code are read,
 * Model_cmd_peopleinfo_suc parses the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopleinfo_suc : TcpResp
	{
        public override int GetProtocol() { return 20121; }
		public override ushort GetMatchReqProtocol() { return 10121; }
		public override void Deserialize(DataStream reader)
		{
			base.Deserialize(reader);
			model = new Model_cmd_peopleinfo_suc().GetData(reader);
		}
	}
}
