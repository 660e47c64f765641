/*
 * Handles Bluetooth protocol 15014: BluetoothResp reads the header, with Index only when
 * B_VERSION_ID is 2 or more, then Model_cmd_resp_bt_sys_check_last_result fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 检测最后结果
 */
    public class RESP_cmd_resp_bt_sys_check_last_result : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15014;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_sys_check_last_result().GetData(reader);
       }
    }
}
