/*
 * Handles Bluetooth protocol 15023: BluetoothResp reads the header, with Index only when
 * B_VERSION_ID is 2 or more, then Model_cmd_resp_bt_blend_move_self_process fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 融合块移动位置及行数
 */
    public class RESP_cmd_resp_bt_blend_move_self_process : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15023;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_blend_move_self_process().GetData(reader);
       }
    }
}
