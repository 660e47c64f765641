/*
 * Sends one PeopleId under protocol code 10335, the value set by the constructor being written
 * right after the base request's data.
 */
using DG.Tweening;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplechecking_req : TcpUserRequest
    {
        /// <summary>
        /// Each request keeps and serializes the id it was built with.
        /// </summary>
        public uint PeopleId { get; private set; }
        /// <summary>
        /// The body is laid out exactly like the 10345 request's single PeopleId, so this code is
        /// the only thing that tells the two messages apart.
        /// </summary>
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
