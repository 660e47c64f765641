/*
 * Base for requests sent to one device by MAC. Each construction bumps a process-wide counter.
 * Serialize writes the base fields, then the counter when the protocol version is 2 or later, then
 * the MAC.
 */
namespace MyopiaControl.Scripts
{
    public class BluetoothRequest : Request
    {
        static ushort mTcpIndex = 0; // 发送tcp 协议的id。 递增这样子查询的时候更容易找到
        public string Mac { get; private set; }
        public static ushort TcpIndex
        {
            get { return mTcpIndex; }
        }
        public BluetoothRequest(string mac)
        {
            Mac = mac;
            ++mTcpIndex;
            Logger.Log($"mTcpIndex:{mTcpIndex}");
        }
        public override REQ_TYPE GetReqType()
        {
            return REQ_TYPE.REQ_BLUETOOTH;
        }
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            if (NetConfig.B_VERSION_ID >= 2)
            {
                // Writes the shared counter as it is at this moment, so a request built earlier
                // carries the number of the most recently constructed request.
                writer.WriteInt16(mTcpIndex);
            }
            writer.WriteString32(Mac);
        }
    }
}
