/*
 * Handles Bluetooth protocol 15020: BluetoothResp reads the header, with Index only when
 * B_VERSION_ID is 2 or more, then Model_cmd_resp_bt_response_training_param fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 训练参数返回
 */
    public class RESP_cmd_resp_bt_response_training_param : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15020;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_response_training_param().GetData(reader);
       }
    }
}
