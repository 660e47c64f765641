/*
 * Base for server TCP requests, typed REQ_SERVER_TCP. Each instance takes its TcpIndex from
 * NetConfig's auto-increment counter when constructed, not when sent. Serialize writes the base
 * Request fields, then the 16-bit TcpIndex, then a 32-bit timestamp taken at serialization, so
 * subclasses must call base first.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 固定于服务器交互数据的Index数据。
 */
    public class TcpRequest : Request
    {
        public override REQ_TYPE GetReqType()
        {
            return REQ_TYPE.REQ_SERVER_TCP;
        }

        public ushort TcpIndex { get; private set; }
        public TcpRequest()
        {
            TcpIndex = NetConfig.GetAutoIncrementTCPIndex();
            Logger.Log($"mTcpIndex:{TcpIndex}");
        }


        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt16(TcpIndex);
            uint timestamp = GameTool.GetCurrentTimestamp();
            writer.WriteInt32(timestamp);
            Logger.Log($"Serialize mTcpIndex:{TcpIndex},timestamp:{timestamp}");
            
        }
    }
}
