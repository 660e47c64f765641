using DG.Tweening;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplechecking_req : TcpUserRequest
    {
        /// <summary>
        /// This is static, so all instances share one value. Building a new request replaces the id
        /// that an earlier unsent request would serialize.
        /// </summary>
        public static uint PeopleId { get; private set; } = 0;
        public override ushort GetProtocol()
        {
            return 10335;
        }

        public REQ_cmd_peoplechecking_req(uint peopleId)
        {
            PeopleId = peopleId;
        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(PeopleId);
        }
    }
}
