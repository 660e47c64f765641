/*
 * GetData stores one ReadInt32 value in totalnum and returns itself. itemList uses
 * Model_cmd_peopleadjustlist_sucItem, like the adjust-list classes, starts empty, and GetData
 * leaves it alone.
 */
namespace MyopiaControl.Scripts
{
    public class Model_cmd_peopleadjusteyelist_over : AModel_cmd , IModel_cmd
    {
        public System.UInt32 totalnum { get; private set; }
        public IModel_cmd GetData(DataStream reader)
        {
            this.totalnum = reader.ReadInt32();
            return this;
        }
        [UnityEngine.SerializeField]
        public System.Collections.Generic.List<Model_cmd_peopleadjustlist_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peopleadjustlist_sucItem>();
    }
}
