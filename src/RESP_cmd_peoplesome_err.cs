/*
 * Reply 20302 is matched to request 10301. Deserialize reads only the TcpResp header, so this
 * class builds no body model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts {
    public class RESP_cmd_peoplesome_err : TcpResp {
        public override int GetProtocol() { 
            return 20302; 
        }
        public override ushort GetMatchReqProtocol() { 
            return 10301; 
        }
        public override void Deserialize(DataStream reader) {
            base.Deserialize(reader);
        }
    }
}
