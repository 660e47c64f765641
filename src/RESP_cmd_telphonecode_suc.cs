/*
 * Binds reply 20021 to request 10021. The header is read first, then Model_cmd_telphonecode_suc
 * parses the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_telphonecode_suc : TcpResp
    {
        public override int GetProtocol() { return 20021; }
        public override ushort GetMatchReqProtocol() { return 10021; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_telphonecode_suc().GetData(reader);
        }
    }
}
