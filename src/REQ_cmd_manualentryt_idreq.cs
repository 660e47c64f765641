/*
 * Asks for one item by person id and item id. Both are stored at construction and written with
 * WriteInt32 after the base fields, peopleid first.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_manualentryt_idreq:TcpUserRequest
    {
        public uint peopleid
        {
            get;
            private set;
        }
        public uint id
        {
            get;
            private set;
        }

        public override ushort GetProtocol()
        {
            return 10421;
        }

        public REQ_cmd_manualentryt_idreq(uint peopleid, uint id)
        {
            this.peopleid = peopleid;
            this.id = id;
        }
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(peopleid);
            writer.WriteInt32(id);
        }
    }
}
