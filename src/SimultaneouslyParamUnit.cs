/*
 * Holds the settings of one simultaneous-perception training item. Three constructors copy six
 * fields from server replies, and a fourth takes raw values. GetEyeNMTName and GetPicSizeStr index
 * fixed tables directly, so an out-of-range value ends in IndexOutOfRangeException rather than a
 * fallback label. GetParamStr is left to the TrainParamUnit base.
 */
namespace MyopiaControl.Scripts
{
    public class SimultaneouslyParamUnit  : TrainParamUnit
    {
        public uint EyeNMT { get; private set; }
        public uint PicSize { get; private set; }
        public uint StimulateBackground { get; private set; }
        public uint AlternateFlashingTime { get; private set; }
        /// <summary>
        /// Held as a uint, copied straight from the model's isFlash field rather than converted to
        /// a bool.
        /// </summary>
        public uint IsFlash { get; private set; }
        public uint Iinhibitionarg { get; private set; }

        public SimultaneouslyParamUnit(Model_cmd_peopletraininfo_sucItem mod) : base(mod)
        {
            EyeNMT = mod.eyeNMT;
            PicSize = mod.ppicsize;
            StimulateBackground = mod.stimulatebackground;
            AlternateFlashingTime = mod.tss_alternateflashingtime;
            IsFlash = mod.isFlash;
            Iinhibitionarg = mod.iinhibitionarg;
        }
        public SimultaneouslyParamUnit(Model_cmd_peopletrainoldinfo_sucItem mod) : base(mod)
        {
            EyeNMT = mod.eyeNMT;
            PicSize = mod.ppicsize;
            StimulateBackground = mod.stimulatebackground;
            AlternateFlashingTime = mod.tss_alternateflashingtime;
            IsFlash = mod.isFlash;
            Iinhibitionarg = mod.iinhibitionarg;
        }
        public SimultaneouslyParamUnit(Model_cmd_peopletrainchange_suc mod) : base(mod)
        {
            EyeNMT = mod.eyeNMT;
            PicSize = mod.ppicsize;
            StimulateBackground = mod.stimulatebackground;
            AlternateFlashingTime = mod.tss_alternateflashingtime;
            IsFlash = mod.isFlash;
            Iinhibitionarg = mod.iinhibitionarg;
        }
        public SimultaneouslyParamUnit(uint pid, uint sort, uint traintype, uint sumtime, string levelpos, string verticalpos, 
            uint eyeNMT, uint picsize, uint stimulatebackground, uint tss_alternateflashingtime, uint isFlash, uint iinhibitionarg) : base(pid, sort, traintype, sumtime, levelpos, verticalpos)
        {
            EyeNMT = eyeNMT;
            PicSize = picsize;
            StimulateBackground = stimulatebackground;
            AlternateFlashingTime = tss_alternateflashingtime;
            IsFlash = isFlash;
            Iinhibitionarg = iinhibitionarg;
        }

        public override string GetEyeNMTName()
        {
            // 0 is left-eye suppression, 1 is right-eye, and 2 is alternating. A value of 3 or
            // more is logged before the lookup throws.
            string[] eyeNMTNames = new string[] { "左眼抑制", "右眼抑制", "交替抑制" };
            if (EyeNMT >= eyeNMTNames.Length || EyeNMT < 0)
            {
                Logger.LogError($"GetEyeNMTName Error EyeNMT:{EyeNMT}");
            }
            return eyeNMTNames[EyeNMT];
        }
        public override string GetPicSizeStr()
        {
            string[] picSizeNames = new string[] { "5度", "3度" };
            // PicSize 0 shows 5度 and 1 shows 3度. Unlike the fusion unit, this indexes directly, so
            // 2 or more throws.
            return picSizeNames[PicSize];
        }
    }
}
