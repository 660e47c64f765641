/*
 * Requests a person's training info under protocol 10141. The constructor takes only the id and
 * fixes the paging values.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopletraininfo_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public uint curpage { get; private set; }
        public uint pagecon { get; private set; }
        public override ushort GetProtocol()
        {
            return 10141;
        }
        /**
    * @param peopleid 人员id
    */
        public REQ_cmd_peopletraininfo_req(uint peopleid)
        {
            this.peopleid = peopleid;
            // Paging is fixed at page 1 with 10 rows, so this constructor always asks for the
            // first ten entries. No other page can be requested through it.
            this.curpage = 1;
            this.pagecon = 10;
        }


        /// <summary>
        /// The id is written first, then the fixed page 1 and size 10.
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
