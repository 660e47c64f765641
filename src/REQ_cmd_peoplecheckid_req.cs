/*
 * Carries peopleid and id, set only through the constructor, and serializes them in that order
 * after the base request's data under protocol code 10355.
 */
using DG.Tweening;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplecheckid_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public uint id { get; private set; }


        public override ushort GetProtocol()
        {
            return 10355;
        }

        public REQ_cmd_peoplecheckid_req(uint peopleid, uint id)
        {
            this.peopleid = peopleid;
            this.id = id;
        }
        /// <summary>
        /// Both values are written with WriteInt32; swapping the two writes would swap what sits in
        /// each slot.
        /// </summary>
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(peopleid);
            writer.WriteInt32(id);
        }
    }
}
