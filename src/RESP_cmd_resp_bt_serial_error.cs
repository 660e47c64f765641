/*
 * Handles Bluetooth protocol 19999: the BluetoothResp header and, from B_VERSION_ID 2, Index are
 * read, then Model_cmd_resp_bt_serial_error fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    public class RESP_cmd_resp_bt_serial_error : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 19999;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_serial_error().GetData(reader);
       }
    }
}
