/*
 * Handles Bluetooth protocol 15027: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_sys_b_other_info fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 蓝牙其他信息
 */
    public class RESP_cmd_resp_bt_sys_b_other_info : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15027;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_sys_b_other_info().GetData(reader);
       }
    }
}
