/*
 * Packs PeopleId, Jawdis and Pupillarydis, fixed by the constructor, into a request with protocol
 * code 10371; Serialize appends them in that order after whatever the base request writes.
 */
using DG.Tweening;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplechangejp_req : TcpUserRequest
    {
        public uint PeopleId { get; private set; }
        public uint Jawdis { get; private set; }
        public uint Pupillarydis { get; private set; }

        public override ushort GetProtocol()
        {
            return 10371;
        }

        public REQ_cmd_peoplechangejp_req(uint peopleid, uint jawdis, uint pupillarydis)
        {
            PeopleId = peopleid;
            Jawdis = jawdis;
            Pupillarydis = pupillarydis;
        }

        /// <summary>
        /// Each property is written with WriteInt32, so the three values take consecutive slots in
        /// constructor order, and changing that order changes the layout the message carries.
        /// </summary>
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(PeopleId);
            writer.WriteInt32(Jawdis);
            writer.WriteInt32(Pupillarydis);
        }
    }
}
