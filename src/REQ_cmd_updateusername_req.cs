/*
 * Builds the request to change the member's real name, protocol 10051; the body is the single
 * Realname string, following the TcpUserRequest header that carries the static UserId.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 修改成员姓名
 */
    public class REQ_cmd_updateusername_req : TcpUserRequest
    {
        public string Realname { get; private set; }//*   真实姓名
        public override ushort GetProtocol()
        {

            return 10051;
        }

        public REQ_cmd_updateusername_req(string realname)
        {
            Realname = realname;
        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteString32(Realname);
        }
    }
}
