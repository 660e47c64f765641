/*
 * Builds a user request describing a new person from seventeen values: telphone, realname and sex
 * as strings, a numeric birthday, ten further strings (lrighteye through rds) and three unsigned
 * values (jawdis, pupillarydis, intervalbreaktime). The constructor copies each argument into its
 * property. Serialize writes the base fields and then every value in declaration order.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_newpeople_req : TcpUserRequest
    {
        public string telphone { get; private set; }
        public string realname { get; private set; }
        public string sex { get; private set; }
        /// <summary>
        /// birthday is the only unsigned value among the first four. It is written with WriteInt32
        /// between sex and lrighteye, so its encoding is whatever the caller packs into the uint.
        /// </summary>
        public uint birthday { get; private set; }
        public string lrighteye { get; private set; }
        public string llefteye { get; private set; }
        public string jrighteye { get; private set; }
        public string jlefteye { get; private set; }
        public string ldc { get; private set; }
        public string lds { get; private set; }
        public string lquguang { get; private set; }
        public string rquguang { get; private set; }
        public string rdc { get; private set; }
        public string rds { get; private set; }
        /// <summary>
        /// jawdis and pupillarydis are uint here but ushort in REQ_cmd_req_bt_up_param, so a value
        /// above 65535 fits this request and not that one.
        /// </summary>
        public uint jawdis { get; private set; }
        public uint pupillarydis { get; private set; }
        public uint intervalbreaktime { get; private set; }
        public override ushort GetProtocol()
        {
            return 10101;
        }

        /// <summary>
        /// Arguments line up one to one with the properties and with the Serialize order. Many
        /// strings sit side by side, so a swapped pair compiles and is sent swapped.
        /// </summary>
        public REQ_cmd_newpeople_req(string telphone,string realname,string sex,uint birthday,string lrighteye,string llefteye,
                                     string jrighteye,string jlefteye,string ldc,string lds,string lquguang,string rquguang,
                                     string rdc,string rds,uint jawdis,uint pupillarydis,uint intervalbreaktime)
        {
            this.telphone = telphone;
            this.realname = realname;
            this.sex = sex;
            this.birthday = birthday;
            this.lrighteye = lrighteye;
            this.llefteye = llefteye;
            this.jrighteye = jrighteye;
            this.jlefteye = jlefteye;
            this.ldc = ldc;
            this.lds = lds;
            this.lquguang = lquguang;
            this.rquguang = rquguang;
            this.rdc = rdc;
            this.rds = rds;
            this.jawdis = jawdis;
            this.pupillarydis = pupillarydis;
            this.intervalbreaktime = intervalbreaktime;
        }
        public override void Serialize(DataStream writer)
        {
            // The base fields precede the payload; the seventeen writes below follow the property
            // declaration order exactly.
            base.Serialize(writer);
            writer.WriteString32(telphone);
            writer.WriteString32(realname);
            writer.WriteString32(sex);
            writer.WriteInt32(birthday);
            writer.WriteString32(lrighteye);
            writer.WriteString32(llefteye);
            writer.WriteString32(jrighteye);
            writer.WriteString32(jlefteye);
            writer.WriteString32(ldc);
            writer.WriteString32(lds);
            writer.WriteString32(lquguang);
            writer.WriteString32(rquguang);
            writer.WriteString32(rdc);
            writer.WriteString32(rds);
            writer.WriteInt32(jawdis);
            writer.WriteInt32(pupillarydis);
            writer.WriteInt32(intervalbreaktime);
        }
    }
}
