/*
 * Decodes a user-info reply. The base reads the user id, then five unsigned 32-bit values and
 * seven strings are read in the fixed order the sender wrote them.
 */
namespace MyopiaControl.Scripts
{
    public class Model_cmd_userinfo_suc : TcpModelCmd
    {
        public uint logintime {private set; get; }
        public uint faceid { private set; get; }
        public uint userstat { private set; get; }
        public uint usertype { private set; get; }
        public uint updatetime { private set; get; }
        public string ho_name { private set; get; }
        public string realname { private set; get; }
        public string telphone { private set; get; }
        public string updateversion { private set; get; }
        public string lastloginip { private set; get; }
        public string account { private set; get; }
        public string password { private set; get; }

        public override IModel_cmd GetData(DataStream reader)
        {
            // Must run first because the user id comes before these fields in the stream; reading
            // in another order would shift every later value.
            base.GetData(reader);
            logintime = reader.ReadInt32();
            faceid = reader.ReadInt32();
            userstat = reader.ReadInt32();
            usertype = reader.ReadInt32();
            updatetime = reader.ReadInt32();
            ho_name = reader.ReadString32();
            realname = reader.ReadString32();
            telphone = reader.ReadString32();
            updateversion = reader.ReadString32();
            lastloginip = reader.ReadString32();
            account = reader.ReadString32();
            password = reader.ReadString32();
            // Returns itself so the filled object serves as the IModel_cmd result.
            return this;
        }
    }
}
