/*
 * Requests one page of a person's recharge records under protocol 10201. The body is the person
 * id, page number and rows per page.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplerechargelist_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public uint curpage { get; private set; }
        public uint pagecon { get; private set; }
        public override ushort GetProtocol()
        {
            return 10201;
        }

        /**
         * @param peopleid 人员id
         * @param curpage 页码
         * @param pagecon 每页显示条数
         */
        public REQ_cmd_peoplerechargelist_req(uint peopleid, uint curpage, uint pagecon)
        {
            this.peopleid = peopleid;
            this.curpage = curpage;
            this.pagecon = pagecon;
        }


        /// <summary>
        /// The order is id, page, page size, so the receiver reads the person before the paging
        /// values.
        /// </summary>
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(this.peopleid);
            writer.WriteInt32(this.curpage);
            writer.WriteInt32(this.pagecon);
        }
    }
}
