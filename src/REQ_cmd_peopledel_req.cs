/*
 * Wraps one person id in a protocol 10321 request. Serialize writes the base output, then that id.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopledel_req : TcpUserRequest
    {
        public uint pid { get; private set; }

        public override ushort GetProtocol()
        {
            return 10321;
        }

        public REQ_cmd_peopledel_req(uint pid)
        {
            this.pid = pid;
        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(this.pid);
        }
    }
}
