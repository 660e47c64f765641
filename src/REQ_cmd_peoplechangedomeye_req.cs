/*
 * Carries a peopleid and a dominanteye value, both read-only after construction, and writes them
 * in that order after the base request's data, tagged with protocol code 10381.
 */
using DG.Tweening;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplechangedomeye_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public uint dominanteye { get; private set; }

        public REQ_cmd_peoplechangedomeye_req(uint peopleid, uint dominanteye)
        {
            this.peopleid = peopleid;
            this.dominanteye = dominanteye;
        }

        public override ushort GetProtocol()
        {
            return 10381;
        }

        public override void Serialize(DataStream writer)
        {
            // Calling the base first keeps its data ahead of the two values.
            base.Serialize(writer);
            writer.WriteInt32(peopleid);
            writer.WriteInt32(dominanteye);
        }
    }
}
