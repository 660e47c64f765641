/*
 * Handles Bluetooth protocol 15018: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_sys_loading_state fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 加载状态
 */
    public class RESP_cmd_resp_bt_sys_loading_state : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15018;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_sys_loading_state().GetData(reader);
       }
    }
}
