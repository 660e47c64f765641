/*
 * Handles Bluetooth protocol 15009: the BluetoothResp header and, from B_VERSION_ID 2, Index are
 * read, then Model_cmd_resp_bt_update_apk_errorcrc32 fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    public class RESP_cmd_resp_bt_update_apk_errorcrc32 : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15009;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_update_apk_errorcrc32().GetData(reader);
       }
    }
}
