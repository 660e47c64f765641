/*
 * Reply 20412 is matched to request 10411, which the 20411 reply also answers.
 * Model_cmd_manualentryt_listover parses its body once the header is consumed.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_manualentryt_listover : TcpResp
    {
        public override int GetProtocol() { return 20412; }
		public override ushort GetMatchReqProtocol(){ return 10411; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_manualentryt_listover().GetData(reader);
        }
    }
}
