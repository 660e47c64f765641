/*
 * Builds a request carrying three uint values, fixed at construction, and writes them after the
 * base request's data when serialized; GetProtocol supplies the fixed code 10361 that identifies
 * this message type.
 */
using DG.Tweening;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopleadjustlist_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public uint curpage { get; private set; }
        public uint pagecon { get; private set; }

        public override ushort GetProtocol()
        {
            return 10361;
        }

        public REQ_cmd_peopleadjustlist_req(uint peopleid, uint curpage, uint pagecon)
        {
            this.peopleid = peopleid;
            this.curpage = curpage;
            this.pagecon = pagecon;
        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            // The order peopleid, curpage, pagecon is the layout of the message body, so
            // reordering these writes changes what ends up in each slot.
            writer.WriteInt32(peopleid);
            writer.WriteInt32(curpage);
            writer.WriteInt32(pagecon);
        }
    }

}
