/*
 * Builds the account registration request, protocol 10011, with account, real name, password and
 * phone number written as four strings in that order. It derives from TcpRequest rather than
 * TcpUserRequest, so its header carries the TCP index and timestamp but no UserId. The password is
 * sent as the caller passes it.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 注册帐号
 */
    public class REQ_cmd_register_req : TcpRequest
    {
        public string Account { get; private set; }//* 帐号
        public string Realname { get; private set; }//* 真实姓名
        public string SzPassword { get; private set; }//* 密码
        public string Telphone { get; private set; }//* 手机号
        public override ushort GetProtocol()
        {

            return 10011;
        }

        public REQ_cmd_register_req(string account, string realname, string szPassword, string telphone)
        {
            Account = account;
            Realname = realname;
            SzPassword = szPassword;
            Telphone = telphone;
        }
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteString32(Account);
            writer.WriteString32(Realname);
            writer.WriteString32(SzPassword);
            writer.WriteString32(Telphone);
        }
    }
}
