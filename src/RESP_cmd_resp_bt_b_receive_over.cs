/*
 * Handles Bluetooth protocol 15026: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_b_receive_over fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 正在接收数据完成
 */
    public class RESP_cmd_resp_bt_b_receive_over : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15026;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_b_receive_over().GetData(reader);
       }
    }
}
