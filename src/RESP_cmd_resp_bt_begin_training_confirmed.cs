/*
 * Handles Bluetooth protocol 15002: the BluetoothResp header is read, with Index only when
 * B_VERSION_ID is 2 or more, then Model_cmd_resp_bt_begin_training_confirmed fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 训练开始确认
 */
    public class RESP_cmd_resp_bt_begin_training_confirmed : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15002;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_begin_training_confirmed().GetData(reader);
       }
    }
}
