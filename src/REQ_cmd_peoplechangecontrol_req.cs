/*
 * Holds voicecontrol and keyboardcontrol, set once by the constructor, and serializes them after
 * the base request's data under protocol code 10391.
 */
using DG.Tweening;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplechangecontrol_req : TcpUserRequest
    {
        public uint voicecontrol { get; private set; }
        public uint keyboardcontrol { get; private set; }

        public REQ_cmd_peoplechangecontrol_req(uint voicecontrol, uint keyboardcontrol)
        {
            this.voicecontrol = voicecontrol;
            this.keyboardcontrol = keyboardcontrol;
        }

        public override ushort GetProtocol()
        {
            return 10391;
        }

        public override void Serialize(DataStream writer)
        {
            // Base data goes first so the two values follow it; voicecontrol is written before
            // keyboardcontrol, matching the constructor's argument order.
            base.Serialize(writer);
            writer.WriteInt32(voicecontrol);
            writer.WriteInt32(keyboardcontrol);
        }
    }
}
