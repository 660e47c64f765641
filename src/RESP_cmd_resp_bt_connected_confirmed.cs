/*
 * Handles Bluetooth protocol 15000: BluetoothResp reads the header and, when B_VERSION_ID is 2 or
 * more, Index; Model_cmd_resp_bt_connected_confirmed then fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    public class RESP_cmd_resp_bt_connected_confirmed : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15000;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_connected_confirmed().GetData(reader);
       }
    }
}
