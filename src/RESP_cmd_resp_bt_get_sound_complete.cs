/*
 * Handles Bluetooth protocol 15022: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_get_sound_complete fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 取得当前声音数据
 */
    public class RESP_cmd_resp_bt_get_sound_complete : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15022;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_get_sound_complete().GetData(reader);
       }
    }
}
