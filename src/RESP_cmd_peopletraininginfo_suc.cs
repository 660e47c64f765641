/*
 * Protocol 20451 keeps the inherited request match. Once index, timestamp and code are read,
 * Model_cmd_peopletraininginfo_suc parses the body.
 */
using System.Net.Sockets;

namespace MyopiaControl.Scripts
{
    public class RESP_cmd_peopletraininginfo_suc : TcpResp
    {
        public override int GetProtocol() { return 20451; }
        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            model = new Model_cmd_peopletraininginfo_suc().GetData(reader);
        }
    }
}
