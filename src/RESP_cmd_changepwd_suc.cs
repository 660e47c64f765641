/*
 * Handles response 20031, paired through GetMatchReqProtocol with request 10031; after the base
 * TcpResp fields are read, Model_cmd_changepwd_suc parses the rest into model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts{
	public class RESP_cmd_changepwd_suc : TcpResp
    {
        public override int GetProtocol()
        {
            return 20031;

        }

        public override ushort GetMatchReqProtocol()
        {
            return 10031;
        }


        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);

            model = new Model_cmd_changepwd_suc().GetData(reader);
        }


    }
}
