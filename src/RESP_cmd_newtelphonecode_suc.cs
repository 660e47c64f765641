/*
 * Maps protocol 20022 to request 10022. Once TcpResp has read index, timestamp and code,
 * Model_cmd_newtelphonecode_suc parses the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_newtelphonecode_suc : TcpResp
    {
        public override int GetProtocol() { return 20022; }
        public override ushort GetMatchReqProtocol() { return 10022; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_newtelphonecode_suc().GetData(reader);
        }
    }
}
