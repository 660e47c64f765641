/*
 * Reply 20411 is matched to request 10411, alongside 20412. The header is read first, so
 * Model_cmd_manualentryt_listsuc starts reading at the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_manualentryt_listsuc : TcpResp
    {
        public override int GetProtocol() { return 20411; }
		public override ushort GetMatchReqProtocol(){ return 10411; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_manualentryt_listsuc().GetData(reader);
        }
    }
}
