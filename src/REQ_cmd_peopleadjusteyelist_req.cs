/*
 * Builds a user request from five unsigned values, peopleid, curpage, pagecon, eyeside and
 * optotypesize. They are stored at construction and written with WriteInt32 after the base fields.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopleadjusteyelist_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public uint curpage { get; private set; }
        public uint pagecon { get; private set; }
        public uint eyeside { get; private set; }
        public uint optotypesize { get; private set; }

        /// <summary>
        /// The constructor's argument order is the wire order, so callers must pass eyeside before
        /// optotypesize. Both are uint, so a swap would compile silently.
        /// </summary>
        public REQ_cmd_peopleadjusteyelist_req(uint peopleid, uint curpage,
                                               uint pagecon, uint eyeside,uint optotypesize)
        {
            this.peopleid = peopleid;
            this.curpage = curpage;
            this.pagecon = pagecon;
            this.eyeside = eyeside;
            this.optotypesize = optotypesize;
        }

        public override ushort GetProtocol()
        {
            return 10365;
        }

        public override void Serialize(DataStream writer) {
            base.Serialize(writer);
            writer.WriteInt32(peopleid);
            writer.WriteInt32(curpage);
            writer.WriteInt32(pagecon);
            writer.WriteInt32(eyeside);
            writer.WriteInt32(optotypesize);
        }
    }
}
