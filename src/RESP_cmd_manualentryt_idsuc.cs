/*
 * Binds reply protocol 20421 to request 10421. After the TcpResp header is read,
 * Model_cmd_manualentryt_idsuc parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_manualentryt_idsuc : TcpResp
    {
        public override int GetProtocol() { return 20421; }
		public override ushort GetMatchReqProtocol(){ return 10421; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_manualentryt_idsuc().GetData(reader);
        }
    }
}
