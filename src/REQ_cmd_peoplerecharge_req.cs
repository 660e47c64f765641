/*
 * Carries a person id and a recharge count under protocol 10211. Serialize writes the id, then the
 * count, with no checks on either value.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplerecharge_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public uint paynum { get; private set; }
        public override ushort GetProtocol()
        {
            return 10211;
        }

        /**
         * @param peopleid 人员id
         * @param paynum 充值次数
         */
        public REQ_cmd_peoplerecharge_req(uint peopleid, uint paynum)
        {
            this.peopleid = peopleid;
            this.paynum = paynum;
        }


        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(this.peopleid);
            writer.WriteInt32(this.paynum);
        }
    }
}
