/*
 * Builds the request to delete a device, protocol 10271, writing name then mac after the
 * TcpUserRequest header; the layout matches the add request 10261, so the protocol id alone
 * selects deletion.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 删除设备
 */
    public class REQ_cmd_userapparatusdel_req : TcpUserRequest
    {
        public string name { get; private set; }//* 硬件名称
        public string mac { get; private set; }//* mac
        public override ushort GetProtocol()
        {

            return 10271;
        }

        public REQ_cmd_userapparatusdel_req(string name,string mac)
        {
            this.name = name;
            this.mac = mac;
           
        }

        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteString32(name);
            writer.WriteString32(mac);
            
        }
    }
}
