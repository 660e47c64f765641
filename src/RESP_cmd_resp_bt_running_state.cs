/*
 * Handles Bluetooth protocol 15006: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_running_state fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 正在运行中的状态
 */
    public class RESP_cmd_resp_bt_running_state : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15006;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_running_state().GetData(reader);
       }
    }
}
