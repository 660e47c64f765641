/*
 * GetData reads one ReadInt32 value into totalnum and returns itself. itemList, of
 * Model_cmd_peoplelist_sucItem, starts empty and GetData does not add to it.
 */
namespace MyopiaControl.Scripts
{
    public class Model_cmd_peoplelist_over : AModel_cmd , IModel_cmd
    {
        public System.UInt32 totalnum { get; private set; }
        public IModel_cmd GetData(DataStream reader)
        {
            this.totalnum = reader.ReadInt32();

            return this;
        }
        [UnityEngine.SerializeField]
        public System.Collections.Generic.List<Model_cmd_peoplelist_sucItem> itemList = new System.Collections.Generic.List<Model_cmd_peoplelist_sucItem>();
    }
}
