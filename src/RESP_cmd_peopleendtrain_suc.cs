/*
 * Maps protocol 20241 to request 10241. TcpResp reads the header first, so
 * Model_cmd_peopleendtrain_suc begins at the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopleendtrain_suc : TcpResp
    {
        public override int GetProtocol() { return 20241; }
        public override ushort GetMatchReqProtocol() { return 10241; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopleendtrain_suc().GetData(reader);
        }
    }
}
