/*
 * Builds the verification-code request, protocol 10021, whose body is only the phone number
 * string, written after the TcpUserRequest header that includes the static UserId.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 获取验证码
 */
    public class REQ_cmd_telphonecode_req : TcpUserRequest
    {
        public string Telphone { get; private set; }//*  手机号
        
        public override ushort GetProtocol()
        {

            return 10021;
        }

        public REQ_cmd_telphonecode_req(string telphone)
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
