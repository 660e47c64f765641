/*
 * Handles Bluetooth protocol 15005: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_training_results fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 训练结果
 */
    public class RESP_cmd_resp_bt_training_results : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15005;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_training_results().GetData(reader);
       }
    }
}
