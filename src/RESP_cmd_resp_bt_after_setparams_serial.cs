/*
 * Handles Bluetooth protocol 15001: BluetoothResp reads the header, with Index only when
 * B_VERSION_ID is 2 or more, then Model_cmd_resp_bt_after_setparams_serial fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 设置参数后设置串口进入串口控制模式
 */
    public class RESP_cmd_resp_bt_after_setparams_serial : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15001;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_after_setparams_serial().GetData(reader);
       }
    }
}
