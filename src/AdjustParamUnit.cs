/*
 * Holds the settings of one adjustment-training item and turns them into display text. The three
 * model-based constructors copy the same thirteen fields from a server reply, and the fourth takes
 * them as separate values; all four pass the shared values to the TrainParamUnit base. The
 * overrides then use these fields as indexes into fixed label tables: GetEyeNMTName for the eye,
 * GetParamStr for lens powers per eye, and GetPicSizeStr for sight-target sizes. Every field is
 * set once in a constructor and can only be read after that.
 */
namespace MyopiaControl.Scripts
{
    public class AdjustParamUnit : TrainParamUnit
    {
        /// <summary>
        /// Index into the eye-name table in GetEyeNMTName: 0, 1 or 2.
        /// </summary>
        public uint EyeNMT { get; private set; }
        /// <summary>
        /// The four lens fields are indexes into the power table in GetParamStr, not diopter
        /// values.
        /// </summary>
        public uint LeftEyePositive { get; private set; }
        public uint LeftEyeNegative { get; private set; }
        public uint RightEyePositive { get; private set; }
        public uint RightEyeNegative { get; private set; }
        public uint SightingMarkType { get; private set; }
        /// <summary>
        /// PPicSize and NPicSize index whichever size table PicsizeType selects in GetPicSizeStr.
        /// </summary>
        public uint PPicSize { get; private set; }
        public uint NPicSize { get; private set; }
        public uint ResponseTime { get; private set; }
        public uint LockSightingMarkSize { get; private set; }
        public uint LockGlass { get; private set; }
        public uint StepSpan { get; private set; }
        public uint PicsizeType { get; private set; }

        /// <summary>
        /// Copies from a current training-info item. The next two constructors repeat the same
        /// field mapping for the old-info and plan-change replies, so a new field has to be added
        /// to all four constructors.
        /// </summary>
        public AdjustParamUnit(Model_cmd_peopletraininfo_sucItem mod) : base(mod)
        {
            EyeNMT = mod.eyeNMT;
            PPicSize = mod.ppicsize;
            NPicSize = mod.npicsize;
            SightingMarkType = mod.sightingmarktype;
            LeftEyePositive = mod.lefteyepositive;
            LeftEyeNegative = mod.lefteyenegative;
            RightEyePositive = mod.righteyepositive;
            RightEyeNegative = mod.righteyenegative;
            ResponseTime = mod.tj_responsetime;
            LockSightingMarkSize = mod.tj_locksightingmarksize;
            LockGlass = mod.tj_lockglass;
            StepSpan = mod.stepspan;
            PicsizeType = mod.picsizetype;
        }
        public AdjustParamUnit(Model_cmd_peopletrainoldinfo_sucItem mod) : base(mod)
        {
            EyeNMT = mod.eyeNMT;
            PPicSize = mod.ppicsize;
            NPicSize = mod.npicsize;
            SightingMarkType = mod.sightingmarktype;
            LeftEyePositive = mod.lefteyepositive;
            LeftEyeNegative = mod.lefteyenegative;
            RightEyePositive = mod.righteyepositive;
            RightEyeNegative = mod.righteyenegative;
            ResponseTime = mod.tj_responsetime;
            LockSightingMarkSize = mod.tj_locksightingmarksize;
            LockGlass = mod.tj_lockglass;
            StepSpan = mod.stepspan;
            PicsizeType = mod.picsizetype;
        }
        public AdjustParamUnit(Model_cmd_peopletrainchange_suc mod) : base(mod)
        {
            EyeNMT = mod.eyeNMT;
            PPicSize = mod.ppicsize;
            NPicSize = mod.npicsize;
            SightingMarkType = mod.sightingmarktype;
            LeftEyePositive = mod.lefteyepositive;
            LeftEyeNegative = mod.lefteyenegative;
            RightEyePositive = mod.righteyepositive;
            RightEyeNegative = mod.righteyenegative;
            ResponseTime = mod.tj_responsetime;
            LockSightingMarkSize = mod.tj_locksightingmarksize;
            LockGlass = mod.tj_lockglass;
            StepSpan = mod.stepspan;
            PicsizeType = mod.picsizetype;
        }
        /// <summary>
        /// The first six values go to the base class, and the rest map one to one onto this class's
        /// properties.
        /// </summary>
        public AdjustParamUnit(uint pid, uint sort, uint traintype, uint sumtime, string levelpos, string verticalpos,
            uint eyeNMT, uint ppicsize, uint npicsize, uint sightingmarktype,
            uint lefteyepositive, uint lefteyenegative, uint righteyepositive, uint righteyenegative,
            uint tj_responsetime, uint tj_locksightingmarksize, uint tj_lockglass, uint stepspan, uint picsizetype) : base(pid, sort, traintype, sumtime, levelpos, verticalpos)
        {
            EyeNMT = eyeNMT;
            PPicSize = ppicsize;
            NPicSize = npicsize;
            SightingMarkType = sightingmarktype;
            LeftEyePositive = lefteyepositive;
            LeftEyeNegative = lefteyenegative;
            RightEyePositive = righteyepositive;
            RightEyeNegative = righteyenegative;
            ResponseTime = tj_responsetime;
            LockSightingMarkSize = tj_locksightingmarksize;
            LockGlass = tj_lockglass;
            StepSpan = stepspan;
            PicsizeType = picsizetype;
        }
        
        /// <summary>
        /// Maps 0, 1 and 2 to left eye, right eye and both eyes. A value of 3 or more is logged,
        /// and the lookup that follows then throws IndexOutOfRangeException.
        /// </summary>
        public override string GetEyeNMTName()
        {
            string[] eyeNMTNames = new string[] { "左眼", "右眼", "双眼" };
            if (EyeNMT >= eyeNMTNames.Length || EyeNMT < 0)
            {
                Logger.LogError($"GetEyeNMTName Error EyeNMT:{EyeNMT}");
            }
            return eyeNMTNames[EyeNMT];
        }
        public override string GetParamStr()
        {
            // Index 0 is the occluder, 1 is red-blue, and the rest are signed powers. For example,
            // LeftEyePositive 3 and LeftEyeNegative 2 give "+1.50D/-1.50D". Any index of 12 or
            // more throws.
            string[] powerNames = new string[] { "遮挡", "红蓝","-1.50D", "+1.50D", "-2.0D", "+2.0D", "-2.50D", "+2.50D", "-3.0D", "+3.0D", "-4.0D", "-5.0D" };
            // The last decimal digit of TrainType picks the eye: 1 is left only, 2 is right only,
            // and anything else is both. A TrainType of 21 gives 1 and so shows the left pair.
            var index = TrainType % 10;

            if (index == 1)
            {
                return powerNames[LeftEyePositive] + "/" + powerNames[LeftEyeNegative];
            }
            else if (index == 2)
            {
                return powerNames[RightEyePositive] + "/" + powerNames[RightEyeNegative];
            }

            // The both-eye case puts each eye on its own line, prefixed "L:" and "R:".
            return "L:" + powerNames[LeftEyePositive] + "/" + powerNames[LeftEyeNegative] + "\n" + "R:" +
                   powerNames[RightEyePositive] + "/" + powerNames[RightEyeNegative];
        }
        public override string GetPicSizeStr()
        {
            string[] picSize = new string[] { "20/50", "20/40", "20/30", "20/20" };
            string[] picSize2 = new string[] { "0.1","0.12","0.15","0.2","0.25","0.3","0.4","0.5","0.6","0.7","0.8","0.9","1.0","1.2","1.5"};
            // PicsizeType 0 uses the 15-step decimal acuity table, so PPicSize 12 and NPicSize 3
            // give "1.0/0.2". Any other type uses the four-step 20/xx table, where an index above
            // 3 throws.
            if (PicsizeType == 0)
            {
                return picSize2[PPicSize] + "/" + picSize2[NPicSize];
            }
            return picSize[PPicSize] + "/" + picSize[NPicSize];
        }
    }
}
