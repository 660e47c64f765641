/*
 * Builds the protocol 10091 request for one page of the people list, optionally filtered by a name
 * string. Both constructors fill the same three properties. Serialize always writes the filter
 * string first, then the page number and the rows per page.
 */
using System;

namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplelist_req : TcpUserRequest
    {

        public string fuzzystr { get; private set; }
        public uint curpage { get; private set; }
        public uint pagecon { get; private set; }
        public override ushort GetProtocol()
        {
            return 10091;
        }

        /**
     * 查询名字
     * @param fuzzystr 名字
     * @param curpage 页码
     * @param pagecon 每页显示条数
     */
        public REQ_cmd_peoplelist_req(String fuzzystr, uint curpage, uint pagecon)
        {
            this.fuzzystr = fuzzystr;
            this.curpage = curpage;
            this.pagecon = pagecon;
        }
        /**
         * 获取某页列表
         * @param curpage 页码
         * @param pagecon 每页显示条数
         */
        public REQ_cmd_peoplelist_req(uint curpage, uint pagecon)
        {
            // The page-only form still sets fuzzystr, so the string slot is written and curpage
            // and pagecon keep the same position in both forms.
            this.fuzzystr = "";
            this.curpage = curpage;
            this.pagecon = pagecon;
        }


        /// <summary>
        /// The string comes first and the two page values follow.
        /// </summary>
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteString32(this.fuzzystr);
            writer.WriteInt32(this.curpage);
            writer.WriteInt32(this.pagecon);
        }
    }
}
