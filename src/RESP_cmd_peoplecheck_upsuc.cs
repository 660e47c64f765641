/*
 * Reply 20341 is matched to request 10342, not 10341. After the header,
 * Model_cmd_peoplecheck_upsuc reads the body into model.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peoplecheck_upsuc : TcpResp
    {
        public override int GetProtocol() { return 20341; }
        public override ushort GetMatchReqProtocol() { return 10342; }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peoplecheck_upsuc().GetData(reader);
        }
    }
}
