/*
 * Handles response 20002 to request 10001: after the base fields are read it passes the response's
 * Index to NetConfig.SetTCPIndex, then Model_cmd_login_scuess parses the rest into model.
 */
using System;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts{
	public class RESP_cmd_login_scuess:TcpResp
    {
        public override int GetProtocol()
        {
            return 20002;

        }

        public override ushort GetMatchReqProtocol()
        {
            return 10001;
        }


        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            NetConfig.SetTCPIndex(Index);
            model=new Model_cmd_login_scuess().GetData(reader);
        }

    }
}
