/*
 * Maps protocol 20011 to request 10011, shared with 20012, and that pair reaches TcpResp's code
 * handling. Model_cmd_register_suc then parses the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts {
    public class RESP_cmd_register_suc : TcpResp {
        public override int GetProtocol() { 
            return 20011; 
        }
        public override ushort GetMatchReqProtocol() { 
            return 10011; 
        }
        public override void Deserialize(DataStream reader) {
            base.Deserialize(reader);
            model = new Model_cmd_register_suc().GetData(reader);
        }
    }
}
