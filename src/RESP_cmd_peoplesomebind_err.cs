/*
 * Reply 20312 is matched to request 10311. Only the TcpResp header is read, and this class builds
 * no body model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplesomebind_err : TcpResp
    {
        public override int GetProtocol() { return 20312; }
        public override ushort GetMatchReqProtocol() { return 10311; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
        }
    }
}
