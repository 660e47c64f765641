/*
 * Handles response 20001, a third reply to request 10001 besides 20002 and 20005; base fields are
 * read first, then Model_cmd_logoned_squeeze parses the rest into model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts{
	public class RESP_cmd_logoned_squeeze : TcpResp
    {
        public override int GetProtocol()
        {
            return 20001;

        }

        public override ushort GetMatchReqProtocol()
        {
            return 10001;
        }


        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);

            model = new Model_cmd_logoned_squeeze().GetData(reader);
        }

    }
}
