using DG.Tweening;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplechecking_req : TcpUserRequest
    {
        /// <summary>
        /// This is static, so all instances share one value. Building a new request replaces this value,
        /// but each request serializes the id it was built with.
        /// </summary>
        public static uint PeopleId { get; private set; } = 0;
        private readonly uint mPeopleId;
        public override ushort GetProtocol()
        {
            return 10335;
        }

        public REQ_cmd_peoplechecking_req(uint peopleId)
        {
            PeopleId = peopleId;
            mPeopleId = peopleId;
        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(mPeopleId);
        }
    }
}
