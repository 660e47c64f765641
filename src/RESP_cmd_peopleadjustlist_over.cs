/*
 * Reply 20362 is matched to request 10361, which reply 20364 also names. Reply 20361 keeps the
 * inherited match. Model_cmd_peopleadjustlist_over reads the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopleadjustlist_over : TcpResp
    {
        public override int GetProtocol() { return 20362; }
        public override ushort GetMatchReqProtocol() { return 10361; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopleadjustlist_over().GetData(reader);
        }
    }
}
