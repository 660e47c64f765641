/*
 * Builds the password change request, protocol 10061. The constructor takes the new password first
 * and the old one second, and Serialize writes them in that same order after the TcpUserRequest
 * header; swapping the arguments at a call site would send them reversed without any error.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 修改成员密码
 */
    public class REQ_cmd_updateuserpwd_req : TcpUserRequest
    {
        public string SzPassword { get; private set; }//* 密码
        public string szOldPassword { get; private set; }//* 密码
        
        public override ushort GetProtocol()
        {

            return 10061;
        }

        public REQ_cmd_updateuserpwd_req(string szPassword, string szOldPassword)
        {
            
            SzPassword = szPassword;
            this.szOldPassword = szOldPassword;
        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            
            writer.WriteString32(SzPassword);
            writer.WriteString32(szOldPassword);
        }
    }
}
