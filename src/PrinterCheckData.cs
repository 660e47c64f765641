/*
 * Turns one check record into the display strings for a printed check-result sheet. SetData copies
 * the plain fields, then converts numeric codes into text. The value 999 becomes "-", table
 * indexes become acuity values, and thresholds append ↑ or ↓ markers. It also sets the had* flags
 * to 1 or 0, mostly from whether a measurement group holds a value other than 999. It sets
 * PrintType to 2 and returns the same instance.
 */
using System;
using UnityEngine;

namespace MyopiaControl.Scripts {
    /// <summary>
    /// Marks the public fields for serializers that honor this attribute.
    /// </summary>
    [Serializable]
    public class PrinterCheckData : PrinterBaseData{
        /// <summary>
        /// Built in SetData from the hospital name followed by a fixed heading suffix.
        /// </summary>
        public string title;
        
        /// <summary>
        /// 打印日期
        /// </summary>
        public string PrintDate;

        /// <summary>
        /// 测试时间
        /// </summary>
        public string createtime;

        public string realname;
        
        public string sex;

        /// <summary>
        /// Whole-year difference between the current year and the birth year, raised from 0 to 1.
        /// </summary>
        public int age;

        /// <summary>
        /// 检查项 - 裸眼视力（右）
        /// </summary>
        public string lrighteye;
        /// <summary>
        /// 检查项 - 裸眼视力（左）
        /// </summary>
        public string llefteye;
        /// <summary>
        /// 检查项 - 矫正视力（右）
        /// </summary>
        public string jrighteye;
        /// <summary>
        /// 检查项 - 矫正视力（左）
        /// </summary>
        public string jlefteye;

        /// <summary>
        /// These refraction strings are copied from the record unchanged; no formatting is applied.
        /// </summary>
        public string ldc;
        public string lds;
        public string lquguang;
        public string rquguang;

        public string rdc;
        public string rds;

        /// <summary>
        /// Holds an entry of the fixed acuity table picked by the record's index, "-" for 999, or
        /// an error label for an index past the table.
        /// </summary>
        public string exam_leftSightParam;

        public string exam_rightSightParam;

        public string exam_eyesSightParam;

        /// <summary>
        /// Formatted as "&lt;n&gt;cpm" plus an arrow; the cutoffs are applied in SetData.
        /// </summary>
        public string exam_leftperiod;

        /// <summary>
        /// Holds one of "/", "+", "-", "±" or an empty string, from GetDifficultContent.
        /// </summary>
        public string ldifficult;

        public string exam_rightperiod;

        public string rdifficult;

        public string exam_eyesperiod;

        public string sdifficult;

        public uint exam_leftposcorrectnum;
        public uint exam_leftnegcorrectnum;
        public uint exam_rightposcorrectnum;
        public uint exam_rightnegcorrectnum;
        public uint exam_eyesposcorrectnum;
        public uint exam_eyesnegcorrectnum;
        
        /// <summary>
        /// Holds a point label from a small lookup table, or "-" when the code is 999.
        /// </summary>
        public string exam_tongshishi;
        /// <summary>
        /// Holds a BI(-)/BO(+) prism string built from the parsed record text, or "-".
        /// </summary>
        public string levelpos;
        public string verticalpos;
        
        public string exam_rh_fucou;
        public string exam_rh_divide;
        public string exam_rh_fuzzyfucou;
        public string exam_rh_fuzzydivide;
        public string exam_rh_restorefucou;
        public string exam_rh_restoredivide;
        /// <summary>
        /// 立体视觉
        /// </summary>
        public string exam_stere;
        
        public string exam_nra;
        public string exam_pra;
        
        /// <summary>
        /// Each had* flag is an int set to 1 or 0 in SetData, based on the sentinel checks of its
        /// measurement group.
        /// </summary>
        public int hadadjust;
        public int hadtss;
        public int hadep;
        public int hadrh;
        public int hadlts;
        public int hadnrapra;

        /// <summary>
        /// The check*str texts are copied as they are, except checkendajuststr, which is written
        /// only under a condition in SetData.
        /// </summary>
        public string checkladjuststr;
        public string checkradjuststr;
        public string checkbadjuststr;
        public string checkendajuststr;
        public string checkfusionstr;
        public string checksterestr;
        public string checktssrestr;
        public string checkeyeposlstr;
        public string checkeyeposvstr;
        public string checknrastr;
        public string checkprastr;
        public string mRpassTime;
        public string mLpassTime;
        public string mSpassTime;
        
        /// <summary>
        /// Fills the fields from a check record and returns this instance. Each call overwrites
        /// every field except checkendajuststr, which keeps its earlier value unless all three
        /// adjust strings are non-empty. float.Parse throws FormatException if levelpos or
        /// verticalpos holds non-numeric text.
        /// </summary>
        public PrinterCheckData SetData(Model_cmd_peoplecheckid_suc item) {
            // Maps a difficulty code to its symbol and logs each value it gets. Any code above 3
            // yields an empty string.
            string GetDifficultContent(uint v) {
                Logger.Log($"GetDifficultContent v:{v}");
                //难易程度： 0/ 1+ 2-  3±
                switch (v) {
                    case 0: return "/";
                    case 1: return "+";
                    case 2: return "-";
                    case 3: return "±";
                    default: return "";
                }
            }
            // PrintType is inherited from PrinterBaseData: this sheet uses 2, training printouts
            // use 1 and manual-entry checks use 3.
            PrintType = 2;
            PrintDate = Tool.GetDateTime();
            title = $"{UserManager.HospitalName}检查结果记录表";
            createtime = Tool.GetDateStr(item.createtime, "yyyy年MM月dd日 HH:mm:ss");
            realname = item.realname;
            sex = item.sex;
            // Only years are compared. A birthday in the current year gives 0, which is shown as
            // 1. A birthday late in the previous year gives 1.
            age = DateTime.Today.Year - Tool.GetDateTime(item.birthday).Year;
            if (age == 0)
                age = 1;
            lrighteye = item.lrighteye;
            llefteye = item.llefteye;
            jrighteye = item.jrighteye;
            jlefteye = item.jlefteye;
            ldc = item.ldc;
            lds = item.lds;
            lquguang = item.lquguang;
            rquguang = item.rquguang;
            rdc = item.rdc;
            rds = item.rds;

            exam_leftposcorrectnum = item.exam_leftposcorrectnum;
            exam_leftnegcorrectnum = item.exam_leftnegcorrectnum;
            exam_rightposcorrectnum = item.exam_rightposcorrectnum;
            exam_rightnegcorrectnum = item.exam_rightnegcorrectnum;
            exam_eyesposcorrectnum = item.exam_eyesposcorrectnum;
            exam_eyesnegcorrectnum = item.exam_eyesnegcorrectnum;

            // Index-to-value table for the three sight parameters: 0 maps to "0.8", 6 to "0.25"
            // and 9 to "0.1". Indexes 10 and above yield the error label.
            string[] datas = {"0.8", "0.7", "0.6", "0.5", "0.4", "0.3", "0.25", "0.2", "0.15", "0.1" };

            // 999 is tested before the range check, so it prints "-" rather than the error label.
            if (item.exam_rightSightParam == 999) {
                exam_rightSightParam = "-";
            } else {
                exam_rightSightParam =item.exam_rightSightParam >= datas.Length? "参数错误":datas[item.exam_rightSightParam];
            }

            if (item.exam_leftSightParam == 999) {
                exam_leftSightParam = "-";
            } else {
                exam_leftSightParam = item.exam_leftSightParam >= datas.Length? "参数错误":datas[item.exam_leftSightParam];
            }
            if (item.exam_eyesSightParam == 999) {
                exam_eyesSightParam = "-";
            } else {
                exam_eyesSightParam = item.exam_eyesSightParam >= datas.Length? "参数错误":datas[item.exam_eyesSightParam];

            }
            if (item.exam_rightperiod == 999) {
                exam_rightperiod = "-";
            } else {
                // The right and left periods get ↑ at 11 or more and ↓ below it: 12 gives "12cpm↑"
                // and 9 gives "9cpm↓".
                exam_rightperiod = $"{(item.exam_rightperiod)}cpm{((item.exam_rightperiod >= 11) ? "↑" : "↓")}";
            }
            
            // The difficulty symbol is computed whether or not the period is 999, so a "-" period
            // can still sit beside a symbol.
            rdifficult = GetDifficultContent(item.RightDifficultlens);
            if (item.exam_leftperiod == 999) {
                exam_leftperiod = "-";
            } else {
                exam_leftperiod = $"{(item.exam_leftperiod)}cpm{((item.exam_leftperiod >= 11) ? "↑" : "↓")}";
            }
            
            ldifficult = GetDifficultContent(item.LeftDifficultlens);
            if (item.exam_eyesperiod == 999) {
                exam_eyesperiod = "-";
            } else {
                // The both-eyes period uses a lower cutoff of 8: 8 gives "8cpm↑" and 7 gives
                // "7cpm↓".
                exam_eyesperiod = $"{(item.exam_eyesperiod)}cpm{((item.exam_eyesperiod >= 8) ? "↑" : "↓")}";
            }
            
            sdifficult = GetDifficultContent(item.EyesDifficultlens);
            
            // Pass-time strings arrive as pairs; the pair "999/999" is shown as "-".
            mRpassTime = item.rightEye == "999/999" ? "-":item.rightEye;
            mLpassTime = item.leftEye == "999/999" ? "-":item.leftEye;
            mSpassTime = item.bothEyes == "999/999" ? "-":item.bothEyes;
            
         // hadadjust is 1 when any of the three periods differs from 999.
         if (item.exam_rightperiod != 999 || item.exam_leftperiod != 999 || item.exam_eyesperiod != 999) {
                hadadjust = 1;
            } else {
                hadadjust = 0;
            }
            if (item.exam_tongshishi == 999) {
                exam_tongshishi = "-";
                hadtss = 0;
            } else {
                hadtss = 1;
                string[] datas1 = {"2点", "3点", "4点", "5点", "5点", "5点", "5点" };
                // The code indexes the table directly: 0 gives "2点", 1 gives "3点", 2 gives "4点",
                // and 3 through 6 give "5点". Only code 2 omits the ↓ marker.
                exam_tongshishi = datas1[item.exam_tongshishi] + (item.exam_tongshishi == 2 ? "" : "↓");
            }
            
            // Positive values are labeled BI(-) and zero or negative values BO(+), with the
            // absolute value. A magnitude of 15 or more adds the abnormal note; below 15, a
            // magnitude above 3 adds ↑. For example, "-5" gives "BO(+) 5Δ↑" and "2.5" gives "BI(-)
            // 2.5Δ".
            if (item.levelpos == "999" || String.IsNullOrWhiteSpace(item.levelpos)) {
                levelpos = "-";
            } else if (Math.Abs(float.Parse(item.levelpos)) >= 15f) {
                levelpos = float.Parse(item.levelpos) > 0 ? "BI(-) " + Math.Abs(float.Parse(item.levelpos)) + "Δ(眼位异常)" : "BO(+) "+ Math.Abs(float.Parse(item.levelpos)) + "Δ(眼位异常)";
            } else {
                levelpos = float.Parse(item.levelpos) > 0 ? "BI(-) "+Math.Abs(float.Parse(item.levelpos))+ "Δ" : "BO(+) " +Math.Abs(float.Parse(item.levelpos)) + "Δ";
                if (Math.Abs(float.Parse(item.levelpos)) > 3)
                    levelpos += "↑";
            }
            
            // Positive values give "L/R" and others give "R/L". The 15 cutoff matches the
            // horizontal case, but ↑ is added above 1, so "1.5" gives "L/R 1.5Δ↑".
            if (item.verticalpos == "999" || String.IsNullOrWhiteSpace(item.verticalpos)) {
                verticalpos = "-";
            } else if (Math.Abs(float.Parse(item.verticalpos)) >= 15f) {

                verticalpos = float.Parse(item.verticalpos) > 0 ? "L/R " + Math.Abs(float.Parse(item.verticalpos)) + "Δ(眼位异常)" : "R/L " + Math.Abs(float.Parse(item.verticalpos)) + "Δ(眼位异常)";
            } else {
                verticalpos = float.Parse(item.verticalpos) > 0 ? "L/R " + Math.Abs(float.Parse(item.verticalpos)) + "Δ" : "R/L " + Math.Abs(float.Parse(item.verticalpos)) + "Δ";
                if (Math.Abs(float.Parse(item.verticalpos)) > 1)
                    verticalpos += "↑";
            }
            // hadep is 0 only when both texts are exactly "999"; any other text, including blank
            // or null, sets it to 1.
            if (item.levelpos != "999" || item.verticalpos != "999" || String.IsNullOrWhiteSpace(item.levelpos) || String.IsNullOrWhiteSpace(item.verticalpos)) {
                hadep = 1;
            } else {
                hadep = 0;
            }
            // 1000 prints "<-47Δ". Other values print as "-nΔ", with ↓ below 17, ↑ above 25 and no
            // arrow from 17 to 25, so 12 gives "-12Δ↓".
            if (item.exam_rh_divide == 999) {
                exam_rh_divide = "-";
            } else if (item.exam_rh_divide == 1000) {
                exam_rh_divide = "<-47Δ";
            }else {
                exam_rh_divide = $"-{(item.exam_rh_divide)}Δ";
                if (item.exam_rh_divide < 17)
                    exam_rh_divide = $"{exam_rh_divide}↓";
                else if (item.exam_rh_divide > 25)
                    exam_rh_divide = $"{exam_rh_divide}↑";
            }
            
            // 1000 prints ">+47Δ". Other values get ↓ below 15 and ↑ above 27, so 30 gives
            // "+30Δ↑".
            if (item.exam_rh_fucou == 999) {
                exam_rh_fucou = "-";
            } else if (item.exam_rh_fucou == 1000) {
                exam_rh_fucou = ">+47Δ";
            }else {
                exam_rh_fucou = $"+{(item.exam_rh_fucou)}Δ";
                if (item.exam_rh_fucou < 15)
                    exam_rh_fucou = $"{exam_rh_fucou}↓";
                else if (item.exam_rh_fucou > 27)
                    exam_rh_fucou = $"{exam_rh_fucou}↑";
            }
            
            // The fuzzy and restore values get only a sign and Δ, with no arrow and no 1000 case.
            if (item.exam_rh_fuzzyfucou == 999) {
                exam_rh_fuzzyfucou = "-";
            } else {
                exam_rh_fuzzyfucou = $"+{(item.exam_rh_fuzzyfucou)}Δ";
            }
            
            if (item.exam_rh_restorefucou == 999) {
                exam_rh_restorefucou = "-";
            } else {
                exam_rh_restorefucou = $"+{(item.exam_rh_restorefucou)}Δ";
            }
            
            // hadrh depends only on divide and fucou; the fuzzy and restore values don't affect
            // it.
            if (item.exam_rh_divide != 999 || item.exam_rh_fucou != 999) {
                hadrh = 1;
            } else {
                hadrh = 0;
            }
            // Adds a seconds mark, with ↑ at 60 or below and ↓ above, so 40 gives "40\"↑".
            if (item.exam_stere == 999) {
                exam_stere = "-";
                hadlts = 0;
            } else {
                hadlts = 1;

                exam_stere= $"{item.exam_stere}\"";
                if (item.exam_stere <= 60) {
                    exam_stere = $"{exam_stere}↑";
                }else
                    exam_stere = $"{exam_stere}↓";
            }
            if (item.exam_rh_fuzzydivide == 999) {
                exam_rh_fuzzydivide = "-";
            } else {
                exam_rh_fuzzydivide = $"-{(item.exam_rh_fuzzydivide)}Δ";
            }

            if (item.exam_rh_restoredivide == 999) {
                exam_rh_restoredivide = "-";
            } else {
                exam_rh_restoredivide = $"-{(item.exam_rh_restoredivide)}Δ";
            }

            // The NRA/PRA text comes from SubGameConfig, while hadnrapra below is decided from the
            // raw codes.
            exam_nra = SubGameConfig.GetNRAContent(item.exam_nra, true);
            exam_pra = SubGameConfig.GetPRAContent(item.exam_pra, true);

            if (item.exam_nra != 999 || item.exam_pra != 999) {
                hadnrapra = 1;
            } else {
                hadnrapra = 0;
            }
            checkladjuststr = item.checkladjuststr;
            checkradjuststr = item.checkradjuststr;
            checkbadjuststr = item.checkbadjuststr;
            // The explanatory note is set only when all three adjust strings are non-empty.
            if (!String.IsNullOrEmpty(checkladjuststr) && !String.IsNullOrEmpty(checkradjuststr) &&
                !String.IsNullOrEmpty(checkbadjuststr)) {
                checkendajuststr = "注：如果正镜通过异常，说明调节放松能力差，调节痉挛、调节紧张、假性近视可能;如果负镜通过异常，说明调节紧张能力差，调节不足、老花、眼疲劳、融像功能障碍可能。";
            }
            checkfusionstr = item.checkfusionstr;
            checksterestr = item.checksterestr;
            checktssrestr = item.checktssrestr;
            checkeyeposlstr = item.checkeyeposlstr;
            checkeyeposvstr = item.checkeyeposvstr;
            checknrastr = item.checknrastr;
            checkprastr = item.checkprastr;
            return this;
        }
    }
}
