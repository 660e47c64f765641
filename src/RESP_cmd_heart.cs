/*
 * Handles protocol 0: after the base fields are read, each received heartbeat is answered at once
 * by sending a new REQ_cmd_heart.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
namespace MyopiaControl.Scripts{
	public class RESP_cmd_heart:TcpResp
    {
        public override int GetProtocol()
        {
            return 0;

        }

        public override void Deserialize(DataStream reader)
        {
            base.Deserialize(reader);
            new REQ_cmd_heart().Send();
           
        }

 
    }
}
