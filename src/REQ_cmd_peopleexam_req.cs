/*
 * Builds the protocol 10331 request that sets up a person's exam. It holds check flags, three
 * sight parameters, ordering values, timing and picture settings, and a sort string. The
 * constructor stores each argument in a read-only property, and Serialize writes them after the
 * base output in constructor order, ending with the one string. Among these requests, only this
 * type also overrides GetSubProtocol and GetReqType, so it reports sub-protocol 1 and a fixed
 * request type.
 */
namespace MyopiaControl.Scripts
{
    public class REQ_cmd_peopleexam_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }
        public uint adjust_check { get; private set; }
        public uint simultaneousvision_check { get; private set; }
        public uint fusion_check { get; private set; }
        public uint stereopsis_check { get; private set; }
        public uint nra_pra_check { get; private set; }
        /// <summary>
        /// The three sight parameters are per-eye and both-eye values, written right after the five
        /// check flags.
        /// </summary>
        public uint exam_leftSightParam { get; private set; }
        public uint exam_rightSightParam { get; private set; }
        public uint exam_eyeSightParam { get; private set; }
        public uint eyepos_check { get; private set; }
        public uint rightsort { get; private set; }
        public uint leftsort { get; private set; }
        public uint eyesort { get; private set; }
        public uint adjusttime { get; private set; }
        public uint is_horizontal { get; private set; }
        public uint is_vertical { get; private set; }
        public uint nra_pra_picsize { get; private set; }
        /// <summary>
        /// sort is the only string in this request. Here it is a string, while the requests with
        /// the training sort use a uint under the same name.
        /// </summary>
        public string sort { get; private set; }
        public override ushort GetProtocol()
        {
            return 10331; //方法号
        }

        public override ushort GetSubProtocol()
        {
            return 1; /*子功能号*/
        }

        /// <summary>
        /// The request type is fixed to REQ_SERVER_TCP, whatever the arguments are.
        /// </summary>
        public override REQ_TYPE GetReqType()
        {
            return REQ_TYPE.REQ_SERVER_TCP;
        }
        /// <summary>
        /// Stores each argument unchanged, with no validation.
        /// </summary>
        public REQ_cmd_peopleexam_req(uint peopleid, uint adjust_check, uint simultaneousvision_check, uint fusion_check,
            uint stereopsis_check, uint nra_pra_check, uint exam_leftSightParam, uint exam_rightSightParam,
            uint exam_eyeSightParam, uint eyepos_check, uint rightsort, uint leftsort, uint eyesort,
            uint adjusttime, uint is_horizontal, uint is_vertical, uint nra_pra_picsize, string sort)
        {
            this.peopleid = peopleid;
            this.adjust_check = adjust_check;
            this.simultaneousvision_check = simultaneousvision_check;
            this.fusion_check = fusion_check;
            this.stereopsis_check = stereopsis_check;
            this.nra_pra_check = nra_pra_check;
            this.exam_leftSightParam = exam_leftSightParam;
            this.exam_rightSightParam = exam_rightSightParam;
            this.exam_eyeSightParam = exam_eyeSightParam;
            this.eyepos_check = eyepos_check;
            this.rightsort = rightsort;
            this.leftsort = leftsort;
            this.eyesort = eyesort;
            this.adjusttime = adjusttime;
            this.is_horizontal = is_horizontal;
            this.is_vertical = is_vertical;
            this.nra_pra_picsize = nra_pra_picsize;
            this.sort = sort;
        }


        /// <summary>
        /// The write order matches the constructor's parameter order exactly, so a new field must
        /// be added in the same place in both.
        /// </summary>
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(this.peopleid);
            writer.WriteInt32(this.adjust_check);
            writer.WriteInt32(this.simultaneousvision_check);
            writer.WriteInt32(this.fusion_check);
            writer.WriteInt32(this.stereopsis_check);
            writer.WriteInt32(this.nra_pra_check);
            writer.WriteInt32(this.exam_leftSightParam);
            writer.WriteInt32(this.exam_rightSightParam);
            writer.WriteInt32(this.exam_eyeSightParam);
            writer.WriteInt32(this.eyepos_check);
            writer.WriteInt32(this.rightsort);
            writer.WriteInt32(this.leftsort);
            writer.WriteInt32(this.eyesort);
            writer.WriteInt32(this.adjusttime);
            writer.WriteInt32(this.is_horizontal);
            writer.WriteInt32(this.is_vertical);
            writer.WriteInt32(this.nra_pra_picsize);
            // sort is written last, after nra_pra_picsize, as the only string value in the body.
            writer.WriteString32(sort);
        }
    }
}
