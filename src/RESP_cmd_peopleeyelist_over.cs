using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// End-of-list reply for request 10361, whose eye/optotype pairs the views turn into their
    /// filters before they send 10365.
    /// </summary>
    public class RESP_cmd_peopleeyelist_over : TcpResp
    {
        public override int GetProtocol() { return 20364; }
        public override ushort GetMatchReqProtocol() { return 10361; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            // Read after base.Deserialize, which consumes the header.
            model = new Model_cmd_peopleeyelist_over().GetData(reader);
        }
    }
}
