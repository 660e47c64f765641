/*
 * Builds a user request carrying one manual entry record for a person: peopleid plus thirteen
 * numeric values, each paired with a string whose name adds "arg". The constructor copies its 27
 * arguments into properties that only the class can set. Serialize writes the base fields, then
 * all fourteen numbers, then the thirteen strings. Because of this grouping, a number and its
 * string are not side by side on the wire, so a reader must take every number before any string.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_manualentry_req : TcpUserRequest
    {
        /// <summary>
        /// Names the person the entry belongs to; it is the first value written after the base
        /// fields.
        /// </summary>
        public uint peopleid
        {
            get;private set;
        }
        public uint hirschbeng
        {
            get;
            private set;
        }
        public uint covertest
        {
            get;
            private set;
        }
        public uint dlp
        {
            get;
            private set;
        }
        public uint nlp
        {
            get;
            private set;
        }
        public uint aca
        {
            get;
            private set;
        }
        public uint bcc
        {
            get;
            private set;
        }
        public uint nrapra
        {
            get;
            private set;
        }
        public uint amp
        {
            get;
            private set;
        }
        public uint senadjustment
        {
            get;
            private set;
        }
        public uint npc
        {
            get;
            private set;
        }
        public uint rifr
        {
            get;
            private set;
        }
        public uint crfr
        {
            get;
            private set;
        }
        /// <summary>
        /// worth4 is the last numeric property, and its partner worth4arg is the last value
        /// written.
        /// </summary>
        public uint worth4
        {
            get;private set;
        }

        /// <summary>
        /// Each string property from here down pairs with the numeric property of the same name
        /// without the arg suffix. Each keeps the same relative order in the constructor and in
        /// Serialize.
        /// </summary>
        public string hirschbengarg
        {
            get;
            private set;
        }
        public string covertestarg
        {
            get;
            private set;
        }
        public string dlparg
        {
            get;
            private set;
        }
        public string nlparg
        {
            get;
            private set;
        }
        public string acaarg
        {
            get;
            private set;
        }
        public string bccarg
        {
            get;
            private set;
        }
        public string nrapraarg
        {
            get;
            private set;
        }
        public string amparg
        {
            get;
            private set;
        }
        public string senadjustmentarg
        {
            get;
            private set;
        }
        public string npcarg
        {
            get;
            private set;
        }
        public string rifrarg
        {
            get;
            private set;
        }
        public string crfrarg
        {
            get;
            private set;
        }
        public string worth4arg
        {
            get;
            private set;
        }
        /// <summary>
        /// No other request here returns 10401.
        /// </summary>
        public override ushort GetProtocol()
        {
            return 10401;
        }

        /// <summary>
        /// Parameters arrive in the same order in which Serialize writes them. Adding a field
        /// therefore means changing the constructor, every caller and Serialize together. Swapping
        /// two uint or two string arguments still compiles but sends each value in the other's
        /// slot.
        /// </summary>
        public REQ_cmd_manualentry_req(uint peopleid,
        uint hirschbeng,
        uint covertest,
        uint dlp,
        uint nlp,
        uint aca,
        uint bcc,
        uint nrapra,
        uint amp,
        uint senadjustment,
        uint npc,
        uint rifr, 
        uint crfr,
        uint worth4,
        
        string hirschbengarg,
        string covertestarg,
        string dlparg,
        string nlparg,
        string acaarg,
        string bccarg,
        string nrapraarg,
        string amparg,
        string senadjustmentarg,
        string npcarg,
        string rifrarg,
        string crfrarg,
        string worth4arg)
        {
            // The this. prefix is needed because every parameter has the same name as the property
            // it fills; without it, each line would assign a parameter to itself.
            this.peopleid = peopleid;
            this.hirschbeng = hirschbeng;
            this.covertest = covertest;
            this.dlp = dlp;
            this.nlp = nlp;
            this.aca = aca;
            this.bcc = bcc;
            this.nrapra = nrapra;
            this.amp = amp;
            this.senadjustment = senadjustment;
            this.npc = npc;
            this.rifr = rifr;
            this.crfr = crfr;
            this.worth4 = worth4;
            this.hirschbengarg = hirschbengarg;
            this.covertestarg = covertestarg;
            this.dlparg = dlparg;
            this.nlparg = nlparg;
            this.acaarg = acaarg;
            this.bccarg = bccarg;
            this.nrapraarg = nrapraarg;
            this.amparg = amparg;
            this.senadjustmentarg = senadjustmentarg;
            this.npcarg = npcarg;
            this.rifrarg = rifrarg;
            this.crfrarg = crfrarg;
            this.worth4arg = worth4arg;
        }
        public override void Serialize(DataStream writer)
        {
            // The base fields are written before anything in this class.
            base.Serialize(writer);
            // The numbers come first: fourteen WriteInt32 calls, peopleid through worth4.
            writer.WriteInt32(peopleid);
            writer.WriteInt32(hirschbeng);
            writer.WriteInt32(covertest);
            writer.WriteInt32(dlp);
            writer.WriteInt32(nlp);
            writer.WriteInt32(aca);
            writer.WriteInt32(bcc);
            writer.WriteInt32(nrapra);
            writer.WriteInt32(amp);
            writer.WriteInt32(senadjustment);
            writer.WriteInt32(npc);
            writer.WriteInt32(rifr);
            writer.WriteInt32(crfr);
            writer.WriteInt32(worth4);
            // Then come thirteen strings, in the same order as their numeric partners, each passed
            // to WriteString32 unchanged.
            writer.WriteString32(hirschbengarg);
            writer.WriteString32(covertestarg);
            writer.WriteString32(dlparg);
            writer.WriteString32(nlparg);
            writer.WriteString32(acaarg);
            writer.WriteString32(bccarg);
            writer.WriteString32(nrapraarg);
            writer.WriteString32(amparg);
            writer.WriteString32(senadjustmentarg);
            writer.WriteString32(npcarg);
            writer.WriteString32(rifrarg);
            writer.WriteString32(crfrarg);
            writer.WriteString32(worth4arg);
        }
    }
}
