/*
 * Holds the settings of one fusion-training item and turns them into labels. Three constructors
 * copy eight fields from server replies, and a fourth takes raw values. The overrides cast the
 * stored uint to int and look it up with SafeGet in small fixed tables rather than indexing
 * directly.
 */
namespace MyopiaControl.Scripts
{
    public class RongHeParamUnit : TrainParamUnit
    {
        public uint EyeNMT { get; private set; }
        public uint PicSize { get; private set; }
        public uint FusionType { get; private set; }
        /// <summary>
        /// Divide and FuCou take the model's fusiondivide and fusionconverge values, so the server
        /// field names differ from these property names.
        /// </summary>
        public uint Divide { get; private set; }
        public uint FuCou { get; private set; }
        public uint SightingMarkType { get; private set; }
        public uint FusionTrainType { get; private set; }
        public uint Speed { get; private set; }

        public RongHeParamUnit(Model_cmd_peopletraininfo_sucItem mod) : base(mod)
        {
            EyeNMT = mod.eyeNMT;
            // PicSize reads the model's ppicsize field, the same one the other training units use
            // for their positive size.
            PicSize = mod.ppicsize;
            FusionType = mod.fusiontype;
            Divide = mod.fusiondivide;
            FuCou = mod.fusionconverge;
            SightingMarkType = mod.sightingmarktype;
            Speed = mod.speed;
            FusionTrainType = mod.fusiontraintype;
        }
        public RongHeParamUnit(Model_cmd_peopletrainoldinfo_sucItem mod) : base(mod)
        {
            EyeNMT = mod.eyeNMT;
            PicSize = mod.ppicsize;
            FusionType = mod.fusiontype;
            Divide = mod.fusiondivide;
            FuCou = mod.fusionconverge;
            SightingMarkType = mod.sightingmarktype;
            Speed = mod.speed;
            FusionTrainType = mod.fusiontraintype;
        }
        public RongHeParamUnit(Model_cmd_peopletrainchange_suc mod) : base(mod)
        {
            EyeNMT = mod.eyeNMT;
            PicSize = mod.ppicsize;
            FusionType = mod.fusiontype;
            Divide = mod.fusiondivide;
            FuCou = mod.fusionconverge;
            SightingMarkType = mod.sightingmarktype;
            Speed = mod.speed;
            FusionTrainType = mod.fusiontraintype;
        }
        public RongHeParamUnit(uint pid, uint sort, uint traintype, uint sumtime, string levelpos, string verticalpos,
            uint eyeNMT, uint picsize, uint fusiontype, uint fusiondivide, uint fusionconverge, uint sightingmarktype,
            uint speed, uint fusiontraintype) : base(pid, sort, traintype, sumtime, levelpos, verticalpos)
        {
            EyeNMT = eyeNMT;
            PicSize = picsize;
            FusionType = fusiontype;
            Divide = fusiondivide;
            FuCou = fusionconverge;
            SightingMarkType = sightingmarktype;
            Speed = speed;
            FusionTrainType = fusiontraintype;
        }
        /// <summary>
        /// Index 0 is near fusion and 1 is far fusion. The (int) cast makes values above
        /// int.MaxValue negative before SafeGet sees them.
        /// </summary>
        public override string GetEyeNMTName()
        {
            string[] eyeNMTNames = new string[] { "近融合", "远融合" };
            return eyeNMTNames.SafeGet((int)EyeNMT);
        }
        public override string GetParamStr()
        {
            // FusionType values 0, 1 and 2 label divergence, convergence and accommodation, so a
            // FusionType of 1 shows 集合.
            string[] fusionTypes = new string[] { "散开", "集合", "调节" };
            return fusionTypes.SafeGet((int)FusionType);
        }
        public override string GetPicSizeStr()
        {
            // PicSize 0 shows 5度 and 1 shows 3度, the same labels the simultaneous-perception unit
            // uses.
            string[] picSizeNames = new string[] { "5度", "3度" };
            return picSizeNames.SafeGet((int)PicSize);
        }
    }
}
