/*
 * Handles Bluetooth protocol 15025: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_step_to_check fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 检测第几步
 */
    public class RESP_cmd_resp_bt_step_to_check : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15025;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_step_to_check().GetData(reader);
       }
    }
}
