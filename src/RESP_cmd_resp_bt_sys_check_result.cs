/*
 * Handles Bluetooth protocol 15013: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_sys_check_result fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 检测结果
 */
    public class RESP_cmd_resp_bt_sys_check_result : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15013;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_sys_check_result().GetData(reader);
       }
    }
}
