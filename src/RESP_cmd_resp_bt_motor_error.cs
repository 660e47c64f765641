/*
 * Handles Bluetooth protocol 15029: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_motor_error fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description motor异常
 */
    public class RESP_cmd_resp_bt_motor_error : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15029;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_motor_error().GetData(reader);
       }
    }
}
