/*
 * Requests a page of a person's training records under protocol 10191. It carries a start time,
 * end time, page number, rows per page and a kind value.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopletrainlist_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public uint starttime { get; private set; }
        public uint endtime { get; private set; }
        public uint curpage { get; private set; }
        public uint pagecon { get; private set; }
        public uint kind { get; private set; }
        public override ushort GetProtocol()
        {
            return 10191;
        }

        /// <summary>
        /// The values are stored as given, with nothing comparing starttime and endtime.
        /// </summary>
        public REQ_cmd_peopletrainlist_req(uint peopleid, uint starttime, uint endtime, uint curpage, uint pagecon, uint kind)
        {
            this.peopleid = peopleid;
            this.starttime = starttime;
            this.endtime = endtime;
            this.curpage = curpage;
            this.pagecon = pagecon;
            this.kind = kind;
        }



        /// <summary>
        /// Serialize writes the six integers in constructor order: id, start, end, page, page size,
        /// kind.
        /// </summary>
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(this.peopleid);
            writer.WriteInt32(this.starttime);
            writer.WriteInt32(this.endtime);
            writer.WriteInt32(this.curpage);
            writer.WriteInt32(this.pagecon);
            writer.WriteInt32(this.kind);
        }
    }
}
