/*
 * Builds the protocol 10342 request that reports one person's finished check. The constructor
 * copies every argument into a field. Those fields hold check flags, per-eye and both-eye periods
 * and counts, six time strings, two position strings, ordering values, picture settings,
 * CheckIndex and CheckMac. Serialize writes the base output, then each field once in a fixed wire
 * order, and then logs six of the values. The wire order differs from the declaration order, so
 * the reader on the other side must follow Serialize, not the field list.
 */
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Instances are used only through the constructor and Serialize, and no field is changed after
    /// construction.
    /// </summary>
    public class REQ_cmd_peoplecheck_up : TcpUserRequest
    {
        uint peopleid;
        uint adjust_check;
        uint simultaneousvision_check;
        uint fusion_check;
        uint stereopsis_check;
        uint nra_pra_check;
        uint exam_leftperiod;
        uint exam_rightperiod;
        uint exam_eyesperiod;
        uint exam_leftposcorrectnum;
        uint exam_leftnegcorrectnum;
        uint exam_rightposcorrectnum;
        uint exam_rightnegcorrectnum;
        uint exam_eyesposcorrectnum;
        uint exam_eyesnegcorrectnum;
        /// <summary>
        /// Of these seven values, Serialize writes only exam_tongshishi, exam_rh_fucou and
        /// exam_rh_divide at this point. The four fuzzy and restore values are written near the end
        /// of the body.
        /// </summary>
        uint exam_tongshishi;
        uint exam_rh_fucou;
        uint exam_rh_divide;
        uint exam_rh_fuzzyfucou;
        uint exam_rh_fuzzydivide;
        uint exam_rh_restorefucou;
        uint exam_rh_restoredivide;
        uint exam_stere;
        uint exam_nra;
        uint exam_pra;
        /// <summary>
        /// The six time values are kept as strings and are written unchanged with WriteString32.
        /// Nothing here parses or checks them.
        /// </summary>
        string LeftPosAveResTime;
        string LeftNegAveResTime;
        string RightPosAveResTime;
        string RightNegAveResTime;
        string BothPosAveResTime;
        string BothNegAveResTime;
        uint eyepos_check;
        string levelpos;
        string verticalpos;
        uint rightsort;
        uint leftsort;
        uint eyesort;
        uint exam_nrapic;
        uint exam_prapic;
        uint rhpictype;
        uint adjusttime;
        uint is_horizontal;
        uint is_vertical;
        uint nra_pra_picsize;
        /// <summary>
        /// CheckIndex and CheckMac are the only public fields, and they are the last two values
        /// Serialize writes.
        /// </summary>
        public uint CheckIndex;
        public string CheckMac;
        /// <summary>
        /// Protocol value reported for this request. The body layout written by Serialize belongs
        /// with it, so any change to the field order must be matched on the receiving side for this
        /// value.
        /// </summary>
        public override ushort GetProtocol()
        {
            return 10342;
        }

        /// <summary>
        /// Stores each argument as given, with no conversion or checks. The six time strings arrive
        /// under short names, so lposavetime becomes LeftPosAveResTime and bnegavetime becomes
        /// BothNegAveResTime. checkIndex and mac become CheckIndex and CheckMac.
        /// </summary>
        public REQ_cmd_peoplecheck_up(uint peopleid, uint adjust_check, uint simultaneousvision_check, uint fusion_check, uint stereopsis_check, uint nra_pra_check, uint exam_leftperiod, uint exam_rightperiod, uint exam_eyesperiod, uint exam_leftposcorrectnum, uint exam_leftnegcorrectnum, uint exam_rightposcorrectnum, uint exam_rightnegcorrectnum, uint exam_eyesposcorrectnum, uint exam_eyesnegcorrectnum, uint exam_tongshishi, uint exam_rh_fucou, uint exam_rh_divide, uint exam_rh_fuzzyfucou, uint exam_rh_fuzzydivide, uint exam_rh_restorefucou, uint exam_rh_restoredivide, uint exam_stere, uint exam_nra, uint exam_pra, string lposavetime, string lnegavetime, string rposavetime, string rnegavetime, string bposavetime, string bnegavetime, uint eyepos_check, string levelpos, string verticalpos, uint rightsort, uint leftsort, uint eyesort, uint exam_nrapic, uint exam_prapic, uint rhpictype, uint adjusttime, uint is_horizontal, uint is_vertical, uint nra_pra_picsize,uint checkIndex,string mac)
        {
            this.peopleid = peopleid;
            this.adjust_check = adjust_check;
            this.simultaneousvision_check = simultaneousvision_check;
            this.fusion_check = fusion_check;
            this.stereopsis_check = stereopsis_check;
            this.nra_pra_check = nra_pra_check;
            this.exam_leftperiod = exam_leftperiod;
            this.exam_rightperiod = exam_rightperiod;
            this.exam_eyesperiod = exam_eyesperiod;
            this.exam_leftposcorrectnum = exam_leftposcorrectnum;
            this.exam_leftnegcorrectnum = exam_leftnegcorrectnum;
            this.exam_rightposcorrectnum = exam_rightposcorrectnum;
            this.exam_rightnegcorrectnum = exam_rightnegcorrectnum;
            this.exam_eyesposcorrectnum = exam_eyesposcorrectnum;
            this.exam_eyesnegcorrectnum = exam_eyesnegcorrectnum;
            this.exam_tongshishi = exam_tongshishi;
            this.exam_rh_fucou = exam_rh_fucou;
            this.exam_rh_divide = exam_rh_divide;
            this.exam_rh_fuzzyfucou = exam_rh_fuzzyfucou;
            this.exam_rh_fuzzydivide = exam_rh_fuzzydivide;
            this.exam_rh_restorefucou = exam_rh_restorefucou;
            this.exam_rh_restoredivide = exam_rh_restoredivide;
            this.exam_stere = exam_stere;
            this.exam_nra = exam_nra;
            this.exam_pra = exam_pra;
            this.LeftPosAveResTime = lposavetime;
            this.LeftNegAveResTime = lnegavetime;
            this.RightPosAveResTime = rposavetime;
            this.RightNegAveResTime = rnegavetime;
            this.BothPosAveResTime = bposavetime;
            this.BothNegAveResTime = bnegavetime;
            this.eyepos_check = eyepos_check;
            this.levelpos = levelpos;
            this.verticalpos = verticalpos;
            this.rightsort = rightsort;
            this.leftsort = leftsort;
            this.eyesort = eyesort;
            this.exam_nrapic = exam_nrapic;
            this.exam_prapic = exam_prapic;
            this.rhpictype = rhpictype;
            this.adjusttime = adjusttime;
            this.is_horizontal = is_horizontal;
            this.is_vertical = is_vertical;
            this.nra_pra_picsize = nra_pra_picsize;
            this.CheckIndex = checkIndex;
            this.CheckMac = mac;
        }
        public override void Serialize(DataStream writer)
        {
            // The base output is written first, so whatever it writes comes before the check
            // values.
            base.Serialize(writer);
            writer.WriteInt32(this.peopleid);
            writer.WriteInt32(this.adjust_check);
            writer.WriteInt32(this.simultaneousvision_check);
            writer.WriteInt32(this.fusion_check);
            writer.WriteInt32(this.stereopsis_check);
            writer.WriteInt32(this.nra_pra_check);
            writer.WriteInt32(this.exam_leftperiod);
            writer.WriteInt32(this.exam_rightperiod);
            writer.WriteInt32(this.exam_eyesperiod);
            writer.WriteInt32(this.exam_leftposcorrectnum);
            writer.WriteInt32(this.exam_leftnegcorrectnum);
            writer.WriteInt32(this.exam_rightposcorrectnum);
            writer.WriteInt32(this.exam_rightnegcorrectnum);
            writer.WriteInt32(this.exam_eyesposcorrectnum);
            writer.WriteInt32(this.exam_eyesnegcorrectnum);
            // exam_tongshishi is followed by only the first two rh values. exam_rh_fuzzyfucou and
            // the other three come after nra_pra_picsize.
            writer.WriteInt32(this.exam_tongshishi);
            writer.WriteInt32(this.exam_rh_fucou);
            writer.WriteInt32(this.exam_rh_divide);
            writer.WriteInt32(this.exam_stere);
            writer.WriteInt32(this.exam_nra);
            writer.WriteInt32(this.exam_pra);
            // The time strings go in the order left positive, left negative, right positive, right
            // negative, both positive, both negative.
            writer.WriteString32(this.LeftPosAveResTime);
            writer.WriteString32(this.LeftNegAveResTime);
            writer.WriteString32(this.RightPosAveResTime);
            writer.WriteString32(this.RightNegAveResTime);
            writer.WriteString32(this.BothPosAveResTime);
            writer.WriteString32(this.BothNegAveResTime);
            writer.WriteInt32(this.eyepos_check);
            // The two position strings sit between eyepos_check and rightsort, so the body
            // switches from integers to strings and back here.
            writer.WriteString32(this.levelpos);
            writer.WriteString32(this.verticalpos);
            writer.WriteInt32(this.rightsort);
            writer.WriteInt32(this.leftsort);
            writer.WriteInt32(this.eyesort);
            writer.WriteInt32(this.exam_nrapic);
            writer.WriteInt32(this.exam_prapic);
            writer.WriteInt32(this.rhpictype);
            writer.WriteInt32(this.adjusttime);
            writer.WriteInt32(this.is_horizontal);
            writer.WriteInt32(this.is_vertical);
            writer.WriteInt32(this.nra_pra_picsize);
            // The four deferred rh values are written in the order fuzzy fucou, fuzzy divide,
            // restore fucou, restore divide, after all the picture settings.
            writer.WriteInt32(this.exam_rh_fuzzyfucou);
            writer.WriteInt32(this.exam_rh_fuzzydivide);
            writer.WriteInt32(this.exam_rh_restorefucou);
            writer.WriteInt32(this.exam_rh_restoredivide);
            // CheckIndex and CheckMac end the body, with the index before the string.
            writer.WriteInt32(this.CheckIndex);
            writer.WriteString32(this.CheckMac);
            // The log runs after all writes and lists the six rh values in constructor order, not
            // wire order. For example, values 3, 5, 1, 2, 0 and 4 produce
            // "exam_rh_fucou:3,exam_rh_divide:5,exam_rh_fuzzyfucou:1,exam_rh_fuzzydivide:2,exam_rh_restorefucou:0,exam_rh_restoredivide:4,"
            // with a trailing comma.
            Logger.Log(
               string.Format(
                   "exam_rh_fucou:{0},exam_rh_divide:{1},exam_rh_fuzzyfucou:{2},exam_rh_fuzzydivide:{3},exam_rh_restorefucou:{4},exam_rh_restoredivide:{5},",exam_rh_fucou,exam_rh_divide,exam_rh_fuzzyfucou,exam_rh_fuzzydivide,exam_rh_restorefucou,exam_rh_restoredivide));


        }
    }
}
