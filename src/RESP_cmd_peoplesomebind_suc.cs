/*
 * Reply 20311 is matched to request 10311. Deserialize stops after the header, so no body model is
 * built here.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplesomebind_suc : TcpResp
    {
        public override int GetProtocol() { return 20311; }
        public override ushort GetMatchReqProtocol() { return 10311; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
        }
    }
}
