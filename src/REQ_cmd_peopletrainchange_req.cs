/*
 * Builds the protocol 10131 request that changes a person's training settings. It holds the sort
 * and type, total time, picture sizes, sighting mark type, per-eye positive and negative values,
 * the tj settings, flash and background settings, fusion settings and the step span. The
 * constructor stores each argument in a read-only property. Serialize writes every constructor
 * argument once after the base output, in constructor order except npicsize, which moves near the
 * end. The reader must follow the write order, not the property list.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopletrainchange_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public uint sort { get; private set; }
        public uint traintype { get; private set; }
        public uint sumtime { get; private set; }
        public uint eyeNMT { get; private set; }
        /// <summary>
        /// ppicsize and npicsize are set side by side but are not written side by side.
        /// </summary>
        public uint ppicsize { get; private set; }
        public uint npicsize { get; private set; }
        public uint sightingmarktype { get; private set; }
        public uint lefteyepositive { get; private set; }
        public uint lefteyenegative { get; private set; }
        public uint righteyepositive { get; private set; }
        public uint righteyenegative { get; private set; }
        public uint tj_responsetime { get; private set; }
        public uint tj_locksightingmarksize { get; private set; }
        public uint tj_lockglass { get; private set; }
        public uint stimulatebackground { get; private set; }
        public uint tss_alternateflashingtime { get; private set; }
        public uint fusiontype { get; private set; }
        public uint speed { get; private set; }
        public uint fusiondivide { get; private set; }
        public uint fusionconverge { get; private set; }
        public uint stere { get; private set; }
        public uint isFlash { get; private set; }
        public uint iinhibitionarg { get; private set; }
        public uint stepspan { get; private set; }
        public uint negpicsize { get; private set; }
        public uint picsizetype { get; private set; }
        public uint fusiontraintype { get; private set; }
        public override ushort GetProtocol()
        {
            return 10131;
        }

        /// <summary>
        /// Parameter order follows the property list, not the wire order in Serialize.
        /// </summary>
        public REQ_cmd_peopletrainchange_req(uint peopleid, uint sort, uint traintype, uint sumtime, uint eyeNMT, uint ppicsize, uint npicsize, uint sightingmarktype, uint lefteyepositive, uint lefteyenegative, uint righteyepositive, uint righteyenegative, uint tj_responsetime, uint tj_locksightingmarksize, uint tj_lockglass, uint stimulatebackground, uint tss_alternateflashingtime, uint fusiontype, uint speed, uint fusiondivide, uint fusionconverge, uint stere, uint isFlash, uint iinhibitionarg, uint stepspan, uint picsizetype, uint fusiontraintype)
        {
            this.peopleid = peopleid;
            this.sort = sort;
            this.traintype = traintype;
            this.sumtime = sumtime;
            this.eyeNMT = eyeNMT;
            this.ppicsize = ppicsize;
            this.npicsize = npicsize;
            this.sightingmarktype = sightingmarktype;
            this.lefteyepositive = lefteyepositive;
            this.lefteyenegative = lefteyenegative;
            this.righteyepositive = righteyepositive;
            this.righteyenegative = righteyenegative;
            this.tj_responsetime = tj_responsetime;
            this.tj_locksightingmarksize = tj_locksightingmarksize;
            this.tj_lockglass = tj_lockglass;
            this.stimulatebackground = stimulatebackground;
            this.tss_alternateflashingtime = tss_alternateflashingtime;
            this.fusiontype = fusiontype;
            this.speed = speed;
            this.fusiondivide = fusiondivide;
            this.fusionconverge = fusionconverge;
            this.stere = stere;
            this.isFlash = isFlash;
            this.iinhibitionarg = iinhibitionarg;
            this.stepspan = stepspan;
            this.picsizetype = picsizetype;
            this.fusiontraintype = fusiontraintype;
        }

        /// <summary>
        /// Writes the base output first, then the settings. A change to the order here must be
        /// matched by whatever decodes protocol 10131.
        /// </summary>
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(this.peopleid);
            writer.WriteInt32(this.sort);
            writer.WriteInt32(this.traintype);
            writer.WriteInt32(this.sumtime);
            writer.WriteInt32(this.eyeNMT);
            writer.WriteInt32(this.ppicsize);
            // sightingmarktype follows ppicsize directly, because npicsize is deferred.
            writer.WriteInt32(this.sightingmarktype);
            // The four eye values go in the order left positive, left negative, right positive,
            // right negative.
            writer.WriteInt32(this.lefteyepositive);
            writer.WriteInt32(this.lefteyenegative);
            writer.WriteInt32(this.righteyepositive);
            writer.WriteInt32(this.righteyenegative);
            // The three tj values are written together, with the response time first.
            writer.WriteInt32(this.tj_responsetime);
            writer.WriteInt32(this.tj_locksightingmarksize);
            writer.WriteInt32(this.tj_lockglass);
            writer.WriteInt32(this.stimulatebackground);
            writer.WriteInt32(this.tss_alternateflashingtime);
            // The fusion settings are type, speed, divide and converge, followed by stere and the
            // flash flag.
            writer.WriteInt32(this.fusiontype);
            writer.WriteInt32(this.speed);
            writer.WriteInt32(this.fusiondivide);
            writer.WriteInt32(this.fusionconverge);
            writer.WriteInt32(this.stere);
            writer.WriteInt32(this.isFlash);
            writer.WriteInt32(this.iinhibitionarg);
            writer.WriteInt32(this.stepspan);
            // npicsize is written here, between stepspan and picsizetype. For example, ppicsize 4,
            // npicsize 6, stepspan 2 and picsizetype 1 give an early 4 followed by
            // sightingmarktype, and a tail of 2, 6, 1.
            writer.WriteInt32(this.npicsize);
            writer.WriteInt32(this.picsizetype);
            writer.WriteInt32(this.fusiontraintype);
        }
    }
}
