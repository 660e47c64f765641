/*
 * Maps protocol 20401 to request 10401. base.Deserialize must run before
 * Model_cmd_manualentryt_suc reads, or the model would start inside the header.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_manualentryt_suc : TcpResp
    {
        public override int GetProtocol() { return 20401; }
		public override ushort GetMatchReqProtocol(){ return 10401; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_manualentryt_suc().GetData(reader);
        }
    }
}
