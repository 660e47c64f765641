/*
 * Handles response 20431 for request 10431, which 20432 also answers; after base.Deserialize reads
 * the shared fields, Model_cmd_gameinfo_suc parses the remaining data into model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts{
	public class RESP_cmd_gameinfo_suc : TcpResp
    {
        public override int GetProtocol()
        {
            return 20431;

        }

        public override ushort GetMatchReqProtocol()
        {
            return 10431;
        }


        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);

            model = new Model_cmd_gameinfo_suc().GetData(reader);
        }


    }
}
