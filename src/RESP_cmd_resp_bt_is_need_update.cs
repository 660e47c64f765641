/*
 * Handles Bluetooth protocol 15008: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_is_need_update fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 判断是否需要更新
 */
    public class RESP_cmd_resp_bt_is_need_update : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15008;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_is_need_update().GetData(reader);
       }
    }
}
