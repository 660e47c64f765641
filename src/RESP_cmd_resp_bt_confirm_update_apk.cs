/*
 * Handles Bluetooth protocol 15011: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_confirm_update_apk fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 确认升级
 */
    public class RESP_cmd_resp_bt_confirm_update_apk : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15011;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_confirm_update_apk().GetData(reader);
       }
    }
}
