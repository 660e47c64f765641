/*
 * Builds the personal info request, protocol 10041, which has no body: Serialize writes only the
 * TcpUserRequest header, so TcpIndex, timestamp and UserId are all it sends.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 获取个人信息
 */
    public class REQ_cmd_userinfo_req : TcpUserRequest
    {
        public override ushort GetProtocol()
        {

            return 10041;
        }


        public REQ_cmd_userinfo_req()
        {

        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
           
        }
    }
}
