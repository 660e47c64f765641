/*
 * Binds a code to a person under protocol 10311. Serialize writes the person id, the code string
 * and the code id in that order, so the string sits between two integers.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peoplesomebind_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public string code { get; private set; }
        public uint codeid { get; private set; }
        public override ushort GetProtocol()
        {
            return 10311;
        }

        /**
         * @param peopleid 人员id
         * @param code 绑定码
         * @param codeid 绑定码id
         */
        public REQ_cmd_peoplesomebind_req(uint peopleid, string code, uint codeid)
        {
            this.peopleid = peopleid;
            this.code = code;
            this.codeid = codeid;
        }


        /// <summary>
        /// The order is integer, string, integer, matching the constructor parameters.
        /// </summary>
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(this.peopleid);
            writer.WriteString32(this.code);
            writer.WriteInt32(this.codeid);
        }
    }
}
