/*
 * Handles Bluetooth protocol 15019: BluetoothResp reads the header, with Index only when
 * B_VERSION_ID is 2 or more, then Model_cmd_resp_bt_change_jp_complete fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 切换视标完毕后返回大小并显示视标
 */
    public class RESP_cmd_resp_bt_change_jp_complete : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15019;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_change_jp_complete().GetData(reader);
       }
    }
}
