/*
 * Wraps a single PeopleId in a request with protocol code 10345, writing it after the base
 * request's data.
 */
using DG.Tweening;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplecheckend_req : TcpUserRequest
    {
        public uint PeopleId { get; private set; }

        public override ushort GetProtocol()
        {
            return 10345;
        }

        public REQ_cmd_peoplecheckend_req(uint pid)
        {
            PeopleId = pid;
        }

        public override void Serialize(DataStream writer)
        {
            // Base data must precede PeopleId, so this call stays first.
            base.Serialize(writer);
            writer.WriteInt32(PeopleId);
        }
    }
}
