/*
 * Appends the static UserId after the TcpRequest header; it is one value shared by every instance,
 * set with SetUserId, 0 until set, and read when serializing rather than when constructing.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    public class TcpUserRequest : TcpRequest
    {
        public static uint UserId { get; private set; }
        public static void SetUserId(uint userId)
        {
            UserId = userId;
        }

       
        public TcpUserRequest()
        {
            
        }


        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(UserId);
        }
    }
}
