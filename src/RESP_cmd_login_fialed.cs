/*
 * Handles response 20005, one of three responses here for request 10001 alongside 20002 and 20001;
 * base fields are read, then Model_cmd_login_fialed parses the rest into model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts{
	public class RESP_cmd_login_fialed : TcpResp
    {
        public override int GetProtocol()
        {
            return 20005;

        }

        public override ushort GetMatchReqProtocol()
        {
            return 10001;
        }


        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);

            model = new Model_cmd_login_fialed().GetData(reader);
        }


    }
}
