/*
 * A password change success reply whose parsing reads nothing from the stream.
 */
using UnityEngine;
namespace MyopiaControl.Scripts
{
    public class Model_cmd_changepwd_suc : TcpModelCmd
    {
        public override IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }
}
