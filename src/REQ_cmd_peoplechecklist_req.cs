/*
 * Collects five uint values, peopleid, starttime, endtime, curpage and pagecon, at construction
 * and serializes them after the base request's data, tagged with protocol code 10351. The
 * properties have private setters, so a built request cannot be changed afterwards.
 */
using DG.Tweening;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplechecklist_req : TcpUserRequest
    {

        public uint peopleid { get; private set; }
        public uint starttime { get; private set; }
        public uint endtime { get; private set; }
        public uint curpage { get; private set; }
        public uint pagecon { get; private set; }

        public override ushort GetProtocol()
        {
            return 10351;
        }

        public REQ_cmd_peoplechecklist_req(uint peopleid, uint starttime, uint endtime, uint curpage, uint pagecon)
        {
            this.peopleid = peopleid;
            this.starttime = starttime;
            this.endtime = endtime;
            this.curpage = curpage;
            this.pagecon = pagecon;
        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            // Write order follows the constructor's parameters; peopleid, curpage and pagecon also
            // appear in the 10361 request, but here starttime and endtime sit between peopleid and
            // curpage.
            writer.WriteInt32(peopleid);
            writer.WriteInt32(starttime);
            writer.WriteInt32(endtime);
            writer.WriteInt32(curpage);
            writer.WriteInt32(pagecon);
        }

    }
}
