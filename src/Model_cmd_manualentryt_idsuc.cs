/*
 * Parses the reply to an ID lookup into one person's record: identity fields, a block of
 * eye-related strings, thirteen numeric test fields and thirteen matching argument strings.
 * GetData first calls the base TcpModelCmd.GetData and then reads every property in one fixed
 * order, so the property list, the reads and the payload layout must change together.
 */
using UnityEngine;
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 扫描ID返回数据
    /// </summary>
    public class Model_cmd_manualentryt_idsuc : TcpModelCmd
    {
        /// <summary>
        /// Every property is set only by GetData and holds 0 or null before it runs.
        /// </summary>
        public uint peopleid { get; private set; }
        public uint createtime { get; private set; }
        public string realname { get; private set; }
        public string sex { get; private set; }
        /// <summary>
        /// birthday is kept as the raw uint read from the stream; no date conversion happens here.
        /// </summary>
        public uint birthday { get; private set; }
        public string telphone { get; private set; }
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
        public uint hirschbeng { get; private set; }
        public uint covertest { get; private set; }
        public uint dlp { get; private set; }
        public uint nlp { get; private set; }
        public uint aca { get; private set; }
        public uint bcc { get; private set; }
        public uint nrapra { get; private set; }
        public uint amp { get; private set; }
        public uint senadjustment { get; private set; }
        public uint npc { get; private set; }
        public uint rifr { get; private set; }
        public uint crfr { get; private set; }
        public uint worth4 { get; private set; }

        /// <summary>
        /// Each *arg string pairs by name with the uint of the same stem above, and both blocks
        /// follow the same order, hirschbeng through worth4.
        /// </summary>
        public string hirschbengarg { get; private set; }
        public string covertestarg { get; private set; }
        public string dlparg { get; private set; }
        public string nlparg { get; private set; }
        public string acaarg { get; private set; }
        public string bccarg { get; private set; }
        public string nrapraarg { get; private set; }
        public string amparg { get; private set; }
        public string senadjustmentarg { get; private set; }
        public string npcarg { get; private set; }
        public string rifrarg { get; private set; }
        public string crfrarg { get; private set; }
        public string worth4arg { get; private set; }

        public override IModel_cmd GetData(DataStream reader)
        {
            // Base parsing runs first, so the reads below start where it stops.
            base.GetData(reader);

            // createtime and birthday are uints placed among strings. Reading either with
            // ReadString32, or a string with ReadInt32, would misread every later field.
            this.peopleid = reader.ReadInt32();
            this.createtime = reader.ReadInt32();
            this.realname = reader.ReadString32();
            this.sex = reader.ReadString32();
            this.birthday = reader.ReadInt32();
            this.telphone = reader.ReadString32();
            // Ten strings follow in a row: the four eye values, then ldc, lds, lquguang, rquguang,
            // rdc and rds.
            this.lrighteye = reader.ReadString32();
            this.llefteye = reader.ReadString32();
            this.jrighteye = reader.ReadString32();
            this.jlefteye = reader.ReadString32();
            this.ldc = reader.ReadString32();
            this.lds = reader.ReadString32();
            this.lquguang = reader.ReadString32();
            this.rquguang = reader.ReadString32();
            this.rdc = reader.ReadString32();
            this.rds = reader.ReadString32();
            // Thirteen uints, hirschbeng through worth4.
            this.hirschbeng = reader.ReadInt32();
            this.covertest = reader.ReadInt32();
            this.dlp = reader.ReadInt32();
            this.nlp = reader.ReadInt32();
            this.aca = reader.ReadInt32();
            this.bcc = reader.ReadInt32();
            this.nrapra = reader.ReadInt32();
            this.amp = reader.ReadInt32();
            this.senadjustment = reader.ReadInt32();
            this.npc = reader.ReadInt32();
            this.rifr = reader.ReadInt32();
            this.crfr = reader.ReadInt32();
            this.worth4 = reader.ReadInt32();

            // Thirteen strings in the same stem order as the uints, so adding a test needs a
            // matching read at the same position in both blocks.
            this.hirschbengarg = reader.ReadString32();
            this.covertestarg = reader.ReadString32();
            this.dlparg = reader.ReadString32();
            this.nlparg = reader.ReadString32();
            this.acaarg = reader.ReadString32();
            this.bccarg = reader.ReadString32();
            this.nrapraarg = reader.ReadString32();
            this.amparg = reader.ReadString32();
            this.senadjustmentarg = reader.ReadString32();
            this.npcarg = reader.ReadString32();
            this.rifrarg = reader.ReadString32();
            this.crfrarg = reader.ReadString32();
            this.worth4arg = reader.ReadString32();

            // Returns the filled instance so the caller can use it directly.
            return this;
        }
    }
}
