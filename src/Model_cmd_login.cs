/*
 * Parses login replies. A failure carries one description string. A success runs the base
 * TcpModelCmd.GetData and then reads a fixed sequence of numeric and string fields. The squeeze
 * reply carries nothing.
 */
using UnityEngine;
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 登录失败返回值
    /// </summary>
    public class Model_cmd_login_fialed : TcpModelCmd
    {
        public string szDescribe { get; private set; }

        /// <summary>
        /// Does not call base.GetData, unlike the success reply, so the description is read from
        /// the stream's current position.
        /// </summary>
        public override IModel_cmd GetData(DataStream reader)
        {
            this.szDescribe = reader.ReadString32();
            return this;
        }
    }

    /// <summary>
    /// 登录成功返回信息
    /// </summary>
    public class Model_cmd_login_scuess : TcpModelCmd
    {
        public uint logintime { get; private set; }
        public uint faceid { get; private set; }
        public uint userstat { get; private set; }
        public uint usertype { get; private set; }
        public uint updatetime { get; private set; }
        public string ho_name { get; private set; }
        public string realname { get; private set; }
        public string telphone { get; private set; }
        public string updateversion { get; private set; }
        public string lastloginip { get; private set; }
        public string account { get; private set; }
        public string password { get; private set; }

        public uint voicecontrol { get; private set; }
        public uint keyboardcontrol { get; private set; }
        public uint manualentry { get; private set; }

        public uint is_msg { get; private set; }
        public uint fuzzypoint { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            // Base parsing runs first, and the fields below are read from wherever it leaves the
            // stream.
            base.GetData(reader);

            // Wire order: five uints (logintime to updatetime), seven strings (ho_name to
            // password), then five uints (voicecontrol to fuzzypoint). Moving any read would shift
            // every field after it.
            this.logintime = reader.ReadInt32();

            this.faceid = reader.ReadInt32();

            this.userstat = reader.ReadInt32();

            this.usertype = reader.ReadInt32();

            this.updatetime = reader.ReadInt32();

            this.ho_name = reader.ReadString32();

            this.realname = reader.ReadString32();

            this.telphone = reader.ReadString32();

            this.updateversion = reader.ReadString32();

            this.lastloginip = reader.ReadString32();

            this.account = reader.ReadString32();

            this.password = reader.ReadString32();

            this.voicecontrol = reader.ReadInt32();

            this.keyboardcontrol = reader.ReadInt32();

            this.manualentry = reader.ReadInt32();

            this.is_msg = reader.ReadInt32();

            this.fuzzypoint = reader.ReadInt32();

            return this;
        }
    }

    /// <summary>
    ///依次返回里用户名密码一致连接成功返回信息  
    /// </summary>
    public class Model_cmd_logoned_squeeze : TcpModelCmd
    {
        /// <summary>
        /// Reads nothing and skips base.GetData, so only the reply type carries meaning.
        /// </summary>
        public override IModel_cmd GetData(DataStream reader)
        {
            return this;
        }
    }
}
