/*
 * Requests one page of a person's records under protocol 10171. Serialize writes the person id,
 * page number and rows per page in that order after the base output.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopleronghelist_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public uint curpage { get; private set; }
        public uint pagecon { get; private set; }
        public override ushort GetProtocol()
        {
            return 10171;
        }

        /**
     * @param peopleid 人员id
     * @param curpage 页码
     * @param pagecon 每页显示条数
     */
        public REQ_cmd_peopleronghelist_req(uint peopleid, uint curpage, uint pagecon)
        {
            this.peopleid = peopleid;
            this.curpage = curpage;
            this.pagecon = pagecon;
        }


        /// <summary>
        /// The layout is the same as the recharge list request, with only the protocol value
        /// differing.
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
