/*
 * Builds the request to change the member's avatar, protocol 10071; its body is one 32-bit faceid
 * written after the TcpUserRequest header with TcpIndex, timestamp and UserId.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 修改成员头像
 */
    public class REQ_cmd_updateuserface_req : TcpUserRequest
    {
        public uint faceid { get; private set; }//* 头像编号
        public override ushort GetProtocol()
        {

            return 10071;
        }

        public REQ_cmd_updateuserface_req(uint faceid)
        {
            this.faceid = faceid;
        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(faceid);
        }
    }
}
