/*
 * Only this reply names 10365, because 20365 keeps the inherited match. So it is 20366 that passes
 * 10365 to TcpResp's code handling before Model_cmd_peopleadjusteyelist_over parses the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// End-of-list reply for request 10365.
    /// </summary>
    public class RESP_cmd_peopleadjusteyelist_over : TcpResp
    {
        public override int GetProtocol() { return 20366; }
        public override ushort GetMatchReqProtocol() { return 10365; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopleadjusteyelist_over().GetData(reader);
        }
    }
}
