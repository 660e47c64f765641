/*
 * Handles Bluetooth protocol 15024: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_eye_pos fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 返回双眼左右坐标
 */
    public class RESP_cmd_resp_bt_eye_pos : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15024;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_eye_pos().GetData(reader);
       }
    }
}
