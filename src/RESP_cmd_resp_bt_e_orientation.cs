/*
 * Handles Bluetooth protocol 15003: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_e_orientation fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 方向性训练朝向
 */
    public class RESP_cmd_resp_bt_e_orientation : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15003;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_e_orientation().GetData(reader);
       }
    }
}
