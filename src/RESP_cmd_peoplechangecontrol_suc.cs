/*
 * Maps reply 20391 to request 10391, and TcpResp passes that pair on to its code handling.
 * Model_cmd_peoplechangecontrol_suc then reads the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplechangecontrol_suc : TcpResp
    {
        public override int GetProtocol() { return 20391; }
        public override ushort GetMatchReqProtocol() { return 10391; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplechangecontrol_suc().GetData(reader);
        }
    }
}
