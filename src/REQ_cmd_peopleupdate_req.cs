/*
 * Builds the update request for one person's record, protocol 10111, carrying thirteen strings and
 * seven 32-bit numbers. The constructor only stores its twenty arguments, and Serialize writes
 * them after the shared TcpUserRequest header. The setters are private, so a built message cannot
 * be changed and a different update needs a new instance.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopleupdate_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }//* 人员id
        public string telphone { get; private set; }
        public string realname { get; private set; }
        public string sex { get; private set; }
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
        public uint jawdis { get; private set; }
        public uint pupillarydis { get; private set; }
        public uint intervalbreaktime { get; private set; }
        public uint checkstatus { get; private set; }
        public uint trainstatus { get; private set; }
        public override ushort GetProtocol()
        {

            // Protocol id returned for this request kind; each request class in this set returns a
            // different number.
            return 10111;
        }

        /// <summary>
        /// Stores each argument unchanged with no checks, so empty or null strings reach Serialize
        /// exactly as the caller gave them.
        /// </summary>
        public REQ_cmd_peopleupdate_req(
            uint peopleid,//* 人员id
            string telphone,
            string realname,
            string sex,
            uint birthday,
            string lrighteye,
            string llefteye,
            string jrighteye,
            string jlefteye,
            string ldc,
            string lds,
            string lquguang,
            string rquguang,
            string rdc,
            string rds,
            uint jawdis,
            uint pupillarydis,
            uint intervalbreaktime,
            uint checkstatus,
            uint trainstatus
        )
        {
            this.peopleid = peopleid;//* 人员id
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
            this.checkstatus = checkstatus;
            this.trainstatus = trainstatus;
        }

        public override void Serialize(DataStream writer)
        {
            // Writes the shared header first: the base Request fields, then TcpIndex and timestamp
            // from TcpRequest, then UserId from TcpUserRequest; the body must follow it.
            base.Serialize(writer);
            // Body order is peopleid, the three strings telphone, realname and sex, birthday, the
            // ten remaining strings, then five numbers; only the order of the writes identifies
            // each value, so any reader must use exactly this sequence.
            writer.WriteInt32(peopleid);//* 人员id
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
            // The last five values go out as 32-bit integers, the same width as peopleid and
            // birthday.
            writer.WriteInt32(jawdis);
            writer.WriteInt32(pupillarydis);
            writer.WriteInt32(intervalbreaktime);
            writer.WriteInt32(checkstatus);
            writer.WriteInt32(trainstatus);
        }
    }
}
