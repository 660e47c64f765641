/*
 * Holds the settings of one stereo-vision training item, either copied by three constructors from
 * server replies or taken as raw values. It names its mode through GetEyeNMTName, and the rest of
 * its display text comes from the TrainParamUnit base.
 */
namespace MyopiaControl.Scripts
{
    public class LiTiParamUnit : TrainParamUnit
    {
        public uint EyeNMT { get; private set; }
        public uint SightingMarkType { get; private set; }
        public uint Stere { get; private set; }

        /// <summary>
        /// The three model constructors share one mapping, so a new field must be copied in each of
        /// them and in the value constructor.
        /// </summary>
        public LiTiParamUnit(Model_cmd_peopletraininfo_sucItem mod) : base(mod)
        {
            EyeNMT = mod.eyeNMT;
            SightingMarkType = mod.sightingmarktype;
            Stere = mod.stere;
        }
        public LiTiParamUnit(Model_cmd_peopletrainoldinfo_sucItem mod) : base(mod)
        {
            EyeNMT = mod.eyeNMT;
            SightingMarkType = mod.sightingmarktype;
            Stere = mod.stere;
        }
        public LiTiParamUnit(Model_cmd_peopletrainchange_suc mod) : base(mod)
        {
            EyeNMT = mod.eyeNMT;
            SightingMarkType = mod.sightingmarktype;
            Stere = mod.stere;
        }
        public LiTiParamUnit(uint pid, uint sort, uint traintype, uint sumtime, string levelpos, string verticalpos,
            uint eyeNMT, uint sightingmarktype, uint stere) : base(pid, sort, traintype, sumtime, levelpos, verticalpos)
        {
            EyeNMT = eyeNMT;
            SightingMarkType = sightingmarktype;
            Stere = stere;
        }

        /// <summary>
        /// Only two modes exist here: near stereo (0) and far stereo (1). An EyeNMT of 2 or more is
        /// logged, and the lookup then throws IndexOutOfRangeException.
        /// </summary>
        public override string GetEyeNMTName()
        {
            string[] eyeNMTNames = new string[] { "近立体", "远立体" };
            if (EyeNMT >= eyeNMTNames.Length || EyeNMT < 0)
            {
                Logger.LogError($"GetEyeNMTName Error EyeNMT:{EyeNMT}");
            }
            return eyeNMTNames[EyeNMT];
        }
    }
}
