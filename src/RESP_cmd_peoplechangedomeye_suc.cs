/*
 * Maps reply 20381 to request 10381, and TcpResp passes that pair on to its code handling.
 * Model_cmd_peoplechangedomeye_suc then reads the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplechangedomeye_suc : TcpResp
    {
        public override int GetProtocol() { return 20381; }
        public override ushort GetMatchReqProtocol() { return 10381; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplechangedomeye_suc().GetData(reader);
        }
    }
}
