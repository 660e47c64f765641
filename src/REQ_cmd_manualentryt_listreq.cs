/*
 * Builds a user request from five unsigned values, peopleid, createtime, endtime, curpage and
 * pagecon. Serialize writes them with WriteInt32 after the base fields, in constructor order.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_manualentryt_listreq : TcpUserRequest
    {
        public uint peopleid
        {
            get;
            private set;
        }
        public uint createtime
        {
            get;
            private set;
        }
        public uint endtime
        {
            get;
            private set;
        }
        public uint curpage
        {
            get;
            private set;
        }
        public uint pagecon
        {
            get;
            private set;
        }

        public override ushort GetProtocol() {
            return 10411;
        }

        /// <summary>
        /// Values are stored without checks: an endtime earlier than createtime, or a zero pagecon,
        /// reaches the wire exactly as given.
        /// </summary>
        public REQ_cmd_manualentryt_listreq(uint peopleid,uint createtime,
                                            uint endtime,uint curpage,uint pagecon)
        {
            this.peopleid = peopleid;
            this.createtime = createtime;
            this.endtime = endtime;
            this.curpage = curpage;
            this.pagecon = pagecon;
        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            // This order must match the receiver's reading order: peopleid, createtime, endtime,
            // curpage, pagecon.
            writer.WriteInt32(peopleid);
            writer.WriteInt32(createtime);
            writer.WriteInt32(endtime);
            writer.WriteInt32(curpage);
            writer.WriteInt32(pagecon);
        }
    }
}
