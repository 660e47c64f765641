/*
 * Handles Bluetooth protocol 15007: BluetoothResp reads the header, plus Index when B_VERSION_ID
 * is 2 or more, then Model_cmd_resp_bt_change_devicename fills model.
 */
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /**
 * @Description 更改蓝牙名称
 */
    public class RESP_cmd_resp_bt_change_devicename : BluetoothResp
    {  

       public override int GetProtocol()
       {
          
           return 15007;
       }

       public override void Deserialize(DataStream reader)
       {
           base.Deserialize(reader);

           model = new Model_cmd_resp_bt_change_devicename().GetData(reader);
       }
    }
}
