/*
 * Handles Bluetooth protocol 15028: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_sys_b_log fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 蓝牙日志
 */
    public class RESP_cmd_resp_bt_sys_b_log : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15028;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_sys_b_log().GetData(reader);
       }
    }
}
