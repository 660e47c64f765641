/*
 * Base for decoded replies: it reads the user id first, and ToString dumps all public properties
 * as JSON via Newtonsoft.
 */
using Newtonsoft.Json;

namespace MyopiaControl.Scripts
{
    public class TcpModelCmd : IModel_cmd
    {
        public uint userid { private set; get; }
        public virtual IModel_cmd GetData(DataStream reader)
        {
            userid = reader.ReadInt32();
            return this;
        }
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
