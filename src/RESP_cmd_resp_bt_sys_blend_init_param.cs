/*
 * Handles Bluetooth protocol 15015: BluetoothResp reads the header, with Index only when
 * B_VERSION_ID is 2 or more, then Model_cmd_resp_bt_sys_blend_init_param fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 融合默认初始值
 */
    public class RESP_cmd_resp_bt_sys_blend_init_param : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15015;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_sys_blend_init_param().GetData(reader);
       }
    }
}
