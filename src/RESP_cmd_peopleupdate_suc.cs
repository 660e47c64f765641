/*
 * Binds protocol 20111 to request 10111, shared with 20112. After the header,
 * Model_cmd_peopleupdate_suc parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopleupdate_suc : TcpResp
    {
        public override int GetProtocol() { return 20111; }
        public override ushort GetMatchReqProtocol() { return 10111; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopleupdate_suc().GetData(reader);
        }
    }
}
