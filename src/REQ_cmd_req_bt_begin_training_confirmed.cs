/*
 * Builds protocol 0x61AA, a Bluetooth request with no payload beyond the common header and MAC.
 */
using UnityEngine;
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_req_bt_begin_training_confirmed : BluetoothRequest
    {
        public override ushort GetProtocol()
        {
            return 0x61AA;
        }

        public REQ_cmd_req_bt_begin_training_confirmed(string mac) : base(mac)
        {
        }
    }
}
