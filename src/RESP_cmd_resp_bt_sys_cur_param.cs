/*
 * Handles Bluetooth protocol 15017: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_sys_cur_param fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 设置当前参数
 */
    public class RESP_cmd_resp_bt_sys_cur_param : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15017;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_sys_cur_param().GetData(reader);
       }
    }
}
