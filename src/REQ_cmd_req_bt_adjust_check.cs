/*
 * Builds protocol 0x61c3, a Bluetooth request whose payload is one 16-bit test-type argument.
 */
using UnityEngine;
namespace MyopiaControl.Scripts
{
    class REQ_cmd_req_bt_adjust_check : BluetoothRequest
    {
        public ushort arg { get; private set; }         // 测试类型
        public override ushort GetProtocol()
        {
            return 0x61c3;
        }
        public REQ_cmd_req_bt_adjust_check(string mac,ushort arg) : base(mac)
        {
            this.arg = arg;
        }
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            // Written last, after the common header and MAC.
            writer.WriteInt16(arg);
        }

    }
}
