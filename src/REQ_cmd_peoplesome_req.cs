/*
 * Looks up people by phone and name under protocol 10301. Serialize writes the two strings in that
 * order, phone first.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplesome_req : TcpUserRequest
    {
        public string Telphone { get; private set; }
        public string Name { get; private set; }
        public override ushort GetProtocol()
        {
            return 10301;
        }

        /**
     * @param telphone 手机号
     * @param name 姓名
     */
        public REQ_cmd_peoplesome_req(string telphone, string name)
        {
            this.Telphone = telphone;
            this.Name = name;
        }


        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteString32(this.Telphone);
            writer.WriteString32(this.Name);
        }
    }
}
