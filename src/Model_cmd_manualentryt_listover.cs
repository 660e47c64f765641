/*
 * GetData reads one ReadInt32 value into totalnum and returns the same instance. itemList is
 * marked for Unity serialization, starts empty, and GetData leaves it untouched.
 */
namespace MyopiaControl.Scripts
{
    public class Model_cmd_manualentryt_listover : AModel_cmd , IModel_cmd
    {
        public System.UInt32 totalnum { get; private set; }
        public IModel_cmd GetData(DataStream reader)
        {
            this.totalnum = reader.ReadInt32();
            return this;
        }
        [UnityEngine.SerializeField]
        public System.Collections.Generic.List<Model_cmd_manualentryt_listsucItem> itemList = new System.Collections.Generic.List<Model_cmd_manualentryt_listsucItem>();
    }
}
