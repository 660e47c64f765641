/*
 * Handles Bluetooth protocol 15012: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_change_gametype fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 切换游戏类型
 */
    public class RESP_cmd_resp_bt_change_gametype : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15012;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_change_gametype().GetData(reader);
       }
    }
}
