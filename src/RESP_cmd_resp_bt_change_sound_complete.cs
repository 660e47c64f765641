/*
 * Handles Bluetooth protocol 15021: BluetoothResp reads the header, with Index only when
 * B_VERSION_ID is 2 or more, then Model_cmd_resp_bt_change_sound_complete fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 对声音进行修改完成
 */
    public class RESP_cmd_resp_bt_change_sound_complete : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15021;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_change_sound_complete().GetData(reader);
       }
    }
}
