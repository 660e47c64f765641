/*
 * Builds the request to change the member's phone number, protocol 10081; the body is one Telphone
 * string after the TcpUserRequest header carrying TcpIndex, timestamp and the static UserId.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 修改成员手机号
 */
    public class REQ_cmd_updateusertel_req : TcpUserRequest
    {
        public string Telphone { get; private set; }//*  手机号
        
        public override ushort GetProtocol()
        {

            return 10081;
        }

        public REQ_cmd_updateusertel_req(string telphone)
        {
            
            Telphone = telphone;
        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            
            writer.WriteString32(Telphone);
        }
    }
}
