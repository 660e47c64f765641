using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// End-of-list reply for request 10365, which the adjusted eye-list end reply 20366 shares.
    /// </summary>
    public class RESP_cmd_peopleeyelist_over : TcpResp
    {
        public override int GetProtocol() { return 20364; }
        public override ushort GetMatchReqProtocol() { return 10365; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            // Read after base.Deserialize, which consumes the header.
            model = new Model_cmd_peopleeyelist_over().GetData(reader);
        }
    }
}
