/*
 * Handles Bluetooth protocol 15016: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_blend_confirm fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 融合设置返回数据
 */
    public class RESP_cmd_resp_bt_blend_confirm : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15016;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_blend_confirm().GetData(reader);
       }
    }
}
