/*
 * Shows one examination record as a scrollable report, and lets the user go back, save it, or
 * print it on a thermal printer or as A4 through ReportViewScreenshot. OnShow clears cached chart
 * data and sends a record request for the selected list item. ShowBase fills every text field from
 * a record model, showing 999 values as "-" or "/". Turning on the insert-chart toggle fetches
 * three history charts, or redraws them from cache, and RefreshChartPos packs the visible chart
 * panels into fixed slots. The adjustment chart's two dropdowns hold only the eyes and chart sizes
 * present in the eye-list data, so their indices are mapped back to codes through mEyeside and
 * mOptotypesize.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XCharts;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// InitEvent adds listeners to components that Init looks up, so Init has to have run before
    /// it.
    /// </summary>
    public class CheckRecordInfoView:BasePanelAdapter
    {
        /// <summary>
        /// Static panel name, so other code can refer to this panel without an instance.
        /// </summary>
        public static string PanelName => "PANEL_CHECKRECORDINFO_VIEW";

        Button mBackBtn;
        Button mPrintBtn;
        Button mSaveBtn;

        /// <summary>
        /// The insert-chart toggle. It shows or hides the two dropdowns and decides whether history
        /// charts are loaded.
        /// </summary>
        Toggle mIsInsertChartToggle;
        GameObject mAdjustPanl;
        GameObject mRonghePanl;
        GameObject m3DEyePanl;
        LineChart mAdjustLine;
        Dropdown mYanBieDropdown;
        Dropdown mShiBiaoDropdown;
        LineChart mRongheLine;
        LineChart m3DEyeLine;

        /// <summary>
        /// History lists for the three charts. Null means not yet fetched for the current record,
        /// and an empty list hides the chart. OnShow resets all three to null, so each newly shown
        /// record fetches its own history.
        /// </summary>
        List<Model_cmd_peopleadjustlist_sucItem> mAdjustData;
        /// <summary>
        /// Maps an eye code (an index into mEyeside) to the chart-size codes (indices into
        /// mOptotypesize) recorded for that eye, in arrival order.
        /// RefreshAdjust(Model_cmd_peopleeyelist_over) rebuilds it.
        /// </summary>
        Dictionary<int, List<int>> mEyeDictList;
        List<Model_cmd_peopleronghelist_sucItem> mRongheData;
        List<Model_cmd_peoplelitishilist_sucItem> mLitiData;
        /// <summary>
        /// Scroll content root. It is handed to ReportViewScreenshot as the object to save or
        /// print.
        /// </summary>
        RectTransform mContent;

        Text mHospitalNameTx;
        Text mNameTx;
        /// <summary>
        /// Despite its name, this field shows the age that Tool.GetAge computes from the birthday.
        /// </summary>
        Text mBirthdayTx;
        Text mSexTx;
        Text mCreateTimeTx;
        Text mPhoneTx;
        Text mNudeLeftTx;
        Text mNudeRightTx;
        Text mCavLeftTx;
        Text mCavRightTx;
        Text mLdsTx;
        Text mLdcTx;
        Text mLquguangTx;
        Text mRdsTx;
        Text mRdcTx;
        Text mRquguangTx;
        Text mRSightParamTx;
        Text mRperiodTx;
        Text mRdifficultyTx;
        Text mLSightParamTx;
        Text mLperiodTx;
        Text mLdifficultyTx;
        Text mSSightParamTx;
        Text mSperiodTx;
        Text mSdifficultyTx;
        Text mSuggestionAdjustTx;
        Text mWorthTx;
        Text mSuggestionWorthTx;
        Text mLevelposTx;
        Text mVerticalposTx;
        Text mSuggestionPosTx;
        Text mDivideTx;
        Text mFucouTx;
        Text mSuggestionBlendTx;
        Text mStereTx;
        Text mSuggestionStereTx;
        Text mLnrapraTx;
        Text mRnrapraTx;
        Text mSuggestionPraTx;
        /// <summary>
        /// These three fields show the eye strings, or "/" when a value is "999/999".
        /// </summary>
        Text mRpassTime;
        Text mLpassTime;
        Text mSpassTime;


        /// <summary>
        /// Record last passed to ShowBase. Its peopleid is used in every chart request, and the
        /// whole record goes into the print and save payloads.
        /// </summary>
        Model_cmd_peoplecheckid_suc mParam;
        /// <summary>
        /// Mirrors the toggle. It gates dropdown-driven requests and decides whether chart data is
        /// passed to the report.
        /// </summary>
        public bool isInsertChart;
        /// <summary>
        /// Three vertical slots, top to bottom. Visible chart panels are placed into them in order,
        /// with no gaps.
        /// </summary>
        private Vector3[] mChartPos;
        /// <summary>
        /// Full list of chart sizes. A size code is an index into it, and that index is also what
        /// requests send.
        /// </summary>
        private List<string> mOptotypesize;
        /// <summary>
        /// Full list of eye labels. Code 0 is left eye, 1 is right eye, 2 is both eyes.
        /// </summary>
        private List<string> mEyeside;
        /// <summary>
        /// These two lists hold only the entries currently shown in the dropdowns, in dropdown
        /// order. A dropdown index refers to these lists, not to the full lists.
        /// </summary>
        private List<string> mCurOptotypesize;
        private List<string> mCurEyeside;
        /// <summary>
        /// Found once in Init by scene path. Its LastPrintTime throttles save and print.
        /// </summary>
        private ReportViewScreenshot mReportViewScreenshot;

        public CheckRecordInfoView()
        {
            // Slot offsets are about 600 units apart, so packed panels sit directly below each
            // other.
            mChartPos = new Vector3[]
            {
                new Vector3(0,-1303,0),
                new Vector3(0,-1902,0),
                new Vector3(0,-2499,0),
            };

            // Order matters because codes index this list: code 0 shows "0.8" and code 2 shows
            // "0.6(20/30)".
            var optotypesize = new List<string>();
            optotypesize.Add("0.8");
            optotypesize.Add("0.7");
            optotypesize.Add("0.6(20/30)");
            optotypesize.Add("0.5(20/40)");
            optotypesize.Add("0.4(20/50)");
            optotypesize.Add("0.3");
            optotypesize.Add("0.25");
            optotypesize.Add("0.2");
            optotypesize.Add("0.15");
            optotypesize.Add("0.1");
            this.mOptotypesize = optotypesize;

            // Eye labels in code order: left, right, both.
            var eyeside = new List<string>();
            eyeside.Add("左眼");
            eyeside.Add("右眼");
            eyeside.Add("双眼");
            this.mEyeside = eyeside;

            mCurOptotypesize = new List<string>();
            mCurEyeside = new List<string>();

            // Content-type panel at level 1, loaded from the prefab path below.
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/UserManager/CheckRecordInfoPanel");
        }

        /// <summary>
        /// Looks up every component under Root by relative path. The chart LineCharts are looked up
        /// under their own panels.
        /// </summary>
        public override void Init()
        {
            mBackBtn = GameObjectTool.GetChildUIScript<Button>(Root,"TitleImg/BackBt");
            mPrintBtn = GameObjectTool.GetChildUIScript<Button>(Root, "PrintBt");
            mSaveBtn = GameObjectTool.GetChildUIScript<Button>(Root, "SaveBt");
            
            mIsInsertChartToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "IsInsertChartToggle");
            mHospitalNameTx = GameObjectTool.GetChildUIScript<Text>(Root, "tx_hospitalName");
            mNameTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_name");
            mSexTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_sex");
            mBirthdayTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_birthday");
            mCreateTimeTx = GameObjectTool.GetChildUIScript<Text>(Root, "tx_creatTime");
            mNudeLeftTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_nude_left");
            mNudeRightTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_nude_right");
            mCavLeftTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_cav_left");
            mCavRightTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_cav_right");
            mLdsTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Lds");
            mLdcTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Ldc");
            mLquguangTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Lquguang");
            mRdsTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Rds");
            mRdcTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Rdc");
            mRquguangTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Rquguang");
            mRSightParamTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_RSightParam");
            mRperiodTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Rperiod");
            mRdifficultyTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Rdifficulty");
            mLSightParamTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_LSightParam");
            mLperiodTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Lperiod");
            mLdifficultyTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Ldifficulty");
            mSSightParamTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_SSightParam");
            mSperiodTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Speriod");
            mSdifficultyTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Sdifficulty");
            mSuggestionAdjustTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_SuggestionAdjust");

            mRpassTime = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_RpassTime");
            mLpassTime = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_LpassTime");
            mSpassTime = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_SpassTime");

            mWorthTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Worth");
            mSuggestionWorthTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_SuggestionWorth");
            mLevelposTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Levelpos");
            mVerticalposTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Verticalpos");
            mSuggestionPosTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_SuggestionPos");
            mDivideTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Divide");
            mFucouTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Fucou");
            mSuggestionBlendTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_SuggestionBlend");
            mStereTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Stere");
            mSuggestionStereTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_SuggestionStere");
            mLnrapraTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Lnrapra");
            mRnrapraTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Rnrapra");
            mSuggestionPraTx = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_SuggestionPra");

            mAdjustPanl = GameObjectTool.FindChildObj(Root, "ScrollView/Viewport/Content/AdjustPanl");
            mRonghePanl = GameObjectTool.FindChildObj(Root, "ScrollView/Viewport/Content/RonghePanl");
            m3DEyePanl = GameObjectTool.FindChildObj(Root, "ScrollView/Viewport/Content/3DEyePanl");

            mAdjustLine = GameObjectTool.GetChildUIScript<LineChart>(mAdjustPanl,"LineChart");
            mRongheLine = GameObjectTool.GetChildUIScript<LineChart>(mRonghePanl,"LineChart");
            m3DEyeLine = GameObjectTool.GetChildUIScript<LineChart>(m3DEyePanl,"LineChart");

            mContent = GameObjectTool.GetChildUIScript<RectTransform>(Root,"ScrollView/Viewport/Content");

            // The screenshot component is found through a global scene path, not under Root. It is
            // cached, so later Init calls reuse it.
            if (mReportViewScreenshot == null)
            {
                var reportViewScreenshot = GameObject.Find("CanvasScreenshot/ReportViewScreenshot")
                    .GetComponentInChildren<ReportViewScreenshot>();
                mReportViewScreenshot = reportViewScreenshot;
            }

            mYanBieDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root,"ScrollView/Viewport/Content/AdjustPanl/YanBieDropdown");
            mShiBiaoDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "ScrollView/Viewport/Content/AdjustPanl/ShiBiaoDropdown");
            
            // Dropdown options start empty. They are filled only from eye-list data, so indices
            // always match mCurEyeside and mCurOptotypesize.
            mYanBieDropdown.options.Clear();
            mShiBiaoDropdown.options.Clear();
        }

        /// <summary>
        /// Writes every report field from mod and keeps it in mParam for later chart requests and
        /// printing. The mapping is mostly direct, except for the sentinel and code conversions
        /// below.
        /// </summary>
        public void ShowBase(Model_cmd_peoplecheckid_suc mod)
        {
            mParam = mod;
            // Report title made of the hospital name followed by a fixed suffix.
            GameObjectTool.SetText(mHospitalNameTx,UserManager.HospitalName+"检查结果记录表");
            GameObjectTool.SetText(mNameTx, mParam.realname);
            GameObjectTool.SetText(mSexTx, mParam.sex);
            GameObjectTool.SetText(mBirthdayTx, Tool.GetAge(mParam.birthday).ToString());
            // The date format yields year/month/day with Chinese unit characters.
            GameObjectTool.SetText(mCreateTimeTx, Tool.GetDateStr(mParam.createtime, "yyyy年MM月dd日"));
            GameObjectTool.SetText(mNudeLeftTx, mParam.llefteye);
            GameObjectTool.SetText(mNudeRightTx, mParam.lrighteye);
            GameObjectTool.SetText(mCavLeftTx, mParam.jlefteye);
            GameObjectTool.SetText(mCavRightTx, mParam.jrighteye);
            GameObjectTool.SetText(mLdsTx, mParam.lds);
            GameObjectTool.SetText(mLdcTx, mParam.ldc);
            GameObjectTool.SetText(mLquguangTx, mParam.lquguang);
            GameObjectTool.SetText(mRdsTx, mParam.rds);
            GameObjectTool.SetText(mRdcTx, mParam.rdc);
            GameObjectTool.SetText(mRquguangTx, mParam.rquguang);
            // 999 shows as "-". Any other value is a size code, checked against the list length
            // before it is used as an index.
            if (mParam.exam_rightSightParam == 999)
            {
                GameObjectTool.SetText(mRSightParamTx, "-");
            }
            else
            {
                // A code below 10 indexes mOptotypesize, so 3 shows "0.5(20/40)". A code of 10 or
                // more shows the error text instead of throwing.
                GameObjectTool.SetText(mRSightParamTx, mParam.exam_rightSightParam < mOptotypesize.Count ? mOptotypesize[(int)mParam.exam_rightSightParam] : "参数错误");    
            }
            if (mParam.exam_leftSightParam == 999)
            {
                GameObjectTool.SetText(mLSightParamTx, "-");
            }
            else
            {
                GameObjectTool.SetText(mLSightParamTx, mParam.exam_leftSightParam < mOptotypesize.Count ? mOptotypesize[(int)mParam.exam_leftSightParam] : "参数错误");    
            }
            if (mParam.exam_eyesSightParam == 999)
            {
                GameObjectTool.SetText(mSSightParamTx, "-");
            }
            else
            {
                GameObjectTool.SetText(mSSightParamTx, mParam.exam_eyesSightParam < mOptotypesize.Count ? mOptotypesize[(int)mParam.exam_eyesSightParam] : "参数错误");    
            }
            
            // Periods show a "cpm" suffix, or "-" for 999.
            if (mParam.exam_rightperiod == 999)
            {
                GameObjectTool.SetText(mRperiodTx, "-");
            }
            else
            {
                GameObjectTool.SetText(mRperiodTx, mParam.exam_rightperiod.ToString()+"cpm");
            }
            // Difficulty codes 0 to 3 become "/", "+", "-" or "±" through GetDifficultContent.
            // Other codes show empty.
            GameObjectTool.SetText(mRdifficultyTx, GetDifficultContent(mParam.RightDifficultlens));
            if (mParam.exam_leftperiod == 999)
            {
                GameObjectTool.SetText(mLperiodTx, "-");
            }
            else
            {
                GameObjectTool.SetText(mLperiodTx, mParam.exam_leftperiod.ToString()+"cpm");
            }
            GameObjectTool.SetText(mLdifficultyTx, GetDifficultContent(mParam.LeftDifficultlens));

            // A pass-time string of exactly "999/999" shows as "/". Anything else is shown as is.
            mRpassTime.text = mParam.rightEye == "999/999" ? "/" : mParam.rightEye;
            mLpassTime.text = mParam.leftEye == "999/999" ? "/" : mParam.leftEye;
            mSpassTime.text = mParam.bothEyes == "999/999" ? "/" : mParam.bothEyes;

            if (mParam.exam_eyesperiod == 999)
            {
                GameObjectTool.SetText(mSperiodTx, "-");
            }
            else
            {
                GameObjectTool.SetText(mSperiodTx, mParam.exam_eyesperiod.ToString()+"cpm");
            }
            GameObjectTool.SetText(mSdifficultyTx, GetDifficultContent(mParam.EyesDifficultlens));
            // The suggestion is the right, left and both-eye strings, one per line. When
            // exam_leftperiod is not 999, a fixed explanatory note is appended as a fourth line.
            if (mParam.exam_leftperiod == 999)
            {
                GameObjectTool.SetText(mSuggestionAdjustTx, mParam.checkradjuststr+"\n"+mParam.checkladjuststr+"\n"+mParam.checkbadjuststr);
            }
            else
            {
                GameObjectTool.SetText(mSuggestionAdjustTx, mParam.checkradjuststr+"\n"+mParam.checkladjuststr+"\n"+mParam.checkbadjuststr+"\n注：如果正镜通过异常，说明调节放松能力差，调节痉挛、调节紧张、假性近视可能;如果负镜通过异常，说明调节紧张能力差，调节不足、老花、眼疲劳、融像功能障碍可能。");
            }
            
            // Indexed by exam_tongshishi. Codes 0, 1 and 2 give 2, 3 and 4 points, and codes 3 to
            // 6 all give 5 points.
            string[] posTextArr = new string[]
            {
                "2点",
                "3点",
                "4点",
                "5点",
                "5点",
                "5点",
                "5点"
            };

            // 999 shows "-". Otherwise the code indexes posTextArr, so code 1 shows "3点".
            GameObjectTool.SetText(mWorthTx, mParam.exam_tongshishi == 999 ? "-" : posTextArr[mParam.exam_tongshishi]);
            GameObjectTool.SetText(mSuggestionWorthTx, mParam.checktssrestr);
            
            // Builds "fuzzy/divide/restore" with a leading minus and a Δ suffix on each part. A
            // divide of 1000 becomes "<-47Δ". For example, 8, 12 and 6 give "-8Δ/-12Δ/-6Δ", and 8,
            // 1000 and 6 give "-8Δ/<-47Δ/-6Δ".
            string divStr = mParam.exam_rh_divide == 999 ? "-" : "-"+mParam.exam_rh_divide.ToString()+"Δ";
            if (mParam.exam_rh_divide == 1000)
            {
                divStr = "<-47Δ";
            }
            divStr = (mParam.exam_rh_fuzzydivide == 999 ? "-" : "-"+mParam.exam_rh_fuzzydivide.ToString()+"Δ")+"/"+divStr;
            divStr = divStr+"/"+(mParam.exam_rh_restoredivide == 999 ? "-" : "-"+mParam.exam_rh_restoredivide.ToString()+"Δ");
            GameObjectTool.SetText(mDivideTx, divStr);
            
            // Same three-part layout as the divide text, with "+" signs and ">47Δ" for 1000. For
            // example, 10, 20 and 15 give "+10Δ/+20Δ/+15Δ".
            string fucouStr = mParam.exam_rh_fucou == 999 ? "-" : "+"+mParam.exam_rh_fucou.ToString()+"Δ";
            if (mParam.exam_rh_fucou == 1000)
            {
                fucouStr = ">47Δ";
            }
            fucouStr = (mParam.exam_rh_fuzzyfucou == 999 ? "-" : "+"+mParam.exam_rh_fuzzyfucou.ToString()+"Δ")+"/"+fucouStr;
            fucouStr = fucouStr+"/"+(mParam.exam_rh_restorefucou == 999 ? "-" : "+"+mParam.exam_rh_restorefucou.ToString()+"Δ");
            GameObjectTool.SetText(mFucouTx, fucouStr);
            
            GameObjectTool.SetText(mSuggestionBlendTx, mParam.checkfusionstr);
            // "999", null or whitespace shows "-". Otherwise the string is parsed as a float.
            if (mParam.levelpos == "999" || string.IsNullOrWhiteSpace(mParam.levelpos))
            {
                GameObjectTool.SetText(mLevelposTx, "-");
            }
            else
            {
                // A magnitude of 15 or more appends the abnormal-position tag. A positive value is
                // labelled BI(-) and zero or negative is BO(+), so "-16.5" shows "BO(+)
                // 16.5Δ(眼位异常)".
                if (Mathf.Abs(float.Parse(mParam.levelpos)) >= 15.0f)
                {
                    GameObjectTool.SetText(mLevelposTx, float.Parse(mParam.levelpos) > 0 ?"BI(-) "+Mathf.Abs(float.Parse(mParam.levelpos)).ToString()+"Δ(眼位异常)" : "BO(+) "+Mathf.Abs(float.Parse(mParam.levelpos)).ToString()+"Δ(眼位异常)");
                }
                else
                {
                    GameObjectTool.SetText(mLevelposTx, float.Parse(mParam.levelpos) > 0 ?"BI(-) "+Mathf.Abs(float.Parse(mParam.levelpos)).ToString()+"Δ" : "BO(+) "+Mathf.Abs(float.Parse(mParam.levelpos)).ToString()+"Δ");    
                }
            }

            Logger.Log("mParam.verticalpos:"+mParam.verticalpos);
            if (mParam.verticalpos == "999" || string.IsNullOrWhiteSpace(mParam.verticalpos))
            {
                GameObjectTool.SetText(mVerticalposTx, "-");
            }
            else
            {
                // Same rule as the horizontal value: a positive value is labelled "L/R", zero or
                // negative "R/L", and the tag is added at 15 or more.
                if (Mathf.Abs(float.Parse(mParam.verticalpos)) >= 15.0f)
                {
                    GameObjectTool.SetText(mVerticalposTx, float.Parse(mParam.verticalpos) > 0 ?"L/R "+Mathf.Abs(float.Parse(mParam.verticalpos)).ToString()+"Δ(眼位异常)" : "R/L "+Mathf.Abs(float.Parse(mParam.verticalpos)).ToString()+"Δ(眼位异常)");
                }
                else
                {
                    GameObjectTool.SetText(mVerticalposTx, float.Parse(mParam.verticalpos) > 0 ?"L/R "+Mathf.Abs(float.Parse(mParam.verticalpos)).ToString()+"Δ" : "R/L "+Mathf.Abs(float.Parse(mParam.verticalpos)).ToString()+"Δ");    
                }
            }

            GameObjectTool.SetText(mSuggestionPosTx, mParam.checkeyeposlstr+"\n"+mParam.checkeyeposvstr);
            
            // Stereo value is shown with a trailing double-quote mark, or "-" for 999.
            GameObjectTool.SetText(mStereTx, mParam.exam_stere == 999 ? "-" : mParam.exam_stere.ToString()+"\"");
            GameObjectTool.SetText(mSuggestionStereTx, mParam.checksterestr);
            
            // NRA and PRA text formatting is done by SubGameConfig, both with the flag false.
            GameObjectTool.SetText(mLnrapraTx, SubGameConfig.GetNRAContent(mParam.exam_nra,false));
            GameObjectTool.SetText(mRnrapraTx, SubGameConfig.GetPRAContent(mParam.exam_pra,false));
            GameObjectTool.SetText(mSuggestionPraTx, mParam.checknrastr+"\n"+mParam.checkprastr);
        }

        /// <summary>
        /// Hides all three chart panels. The next refresh re-packs them with RefreshChartPos.
        /// </summary>
        private void HideChart()
        {
            mAdjustPanl.SetActive(false);
            mRonghePanl.SetActive(false);
            m3DEyePanl.SetActive(false);
        }

        /// <summary>
        /// Wires the buttons, the toggle and both dropdowns, and gives each chart its
        /// value-to-position function.
        /// </summary>
        public override void InitEvent()
        {
            base.InitEvent();
            mBackBtn.onClick.AddListener(OnBackClick);
            mSaveBtn.onClick.AddListener(OnSave);
            mPrintBtn.onClick.AddListener(OnPrint);

            // Each GetIndex function maps a raw value to a float on that chart's scale, so the
            // charts do not plot raw values directly.
            mAdjustLine.GetIndexAction = GetIndexByVision;
            mRongheLine.GetIndexAction = GetIndexByBlend;
            m3DEyeLine.GetIndexAction = GetIndexByStere;
            
            mIsInsertChartToggle.onValueChanged.AddListener(IsInsertChartChanged);

            mYanBieDropdown.onValueChanged.AddListener(OnYanBieChanged);
            mShiBiaoDropdown.onValueChanged.AddListener(OnShiBiaoChanged);
        }

        /// <summary>
        /// Resets chart state before requesting the record. The toggle is forced off and the panels
        /// hidden even if the toggle was already off, when no change event would fire.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            isInsertChart = false;
            mIsInsertChartToggle.isOn = false;
            HideChart();
            mAdjustData = null;
            mRongheData = null;
            mLitiData = null;
            // m_params is expected to be the selected check-list item. Its peopleid and id
            // identify the record to request.
            REQ_cmd_peoplecheckid_req req =
                new REQ_cmd_peoplecheckid_req((m_params as Model_cmd_peoplechecklist_sucItem).peopleid,
                    (m_params as Model_cmd_peoplechecklist_sucItem).id);
            req.Send();
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Plays the click sound and hides this panel.
        /// </summary>
        void OnBackClick()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
        }

        /// <summary>
        /// Save is the non-print path of OnPrintClick, so it shares the same throttle and chart
        /// handling.
        /// </summary>
        void OnSave()
        {
            SourceManager.Instance.PlayButtonAudio();
            OnPrintClick(false);
        }

        void OnPrint()
        {
            SourceManager.Instance.PlayButtonAudio();
            // The first button prints on the thermal printer, and the second prints A4 through
            // OnPrintClick(true).
            CommonTools.TwoBtnTip("<b>提示</b>", "请选择打印方式！！", "热敏打印", "A4打印",
                ThermalPrint, () =>
                {
                    OnPrintClick(true);
                });
        }

        /// <summary>
        /// Sends the record to the thermal printer as JSON built by PrinterCheckData.
        /// </summary>
        void ThermalPrint()
        {
            SourceManager.Instance.PlayButtonAudio();
            // DateTime.Ticks / 10000 is the current time in milliseconds. While LastPrintTime + 5
            // is still ahead of it, a "too frequent" tip is shown and nothing is printed.
            if (mReportViewScreenshot.LastPrintTime + 5 > System.DateTime.Now.Ticks / 10000)
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                    TipPanelParam.Get().Init("提示", "操作过于频繁，请稍后重试！！", "确认", () => { }));
                return;
            }
            PrinterCheckData pcd = new PrinterCheckData();
            string jsonPD = JsonUtility.ToJson(pcd.SetData(mParam));
            
            Logger.Log("jsonPD=="+jsonPD);
            // With a printer already connected, the JSON is sent with content type 2. Otherwise
            // the printer panel is opened with the same type and payload.
            if(SQSingleton<Printer>.Instance.HadPrinterConnected())
            {
                SQSingleton<Printer>.Instance.PrinterContent(2, jsonPD);
            }
            else
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PRINTER_OPEN",
                    new PrinterContentData(2, jsonPD));
            }
        }

        /// <summary>
        /// Hands the content root and the record to ReportViewScreenshot. isPrint is true for A4
        /// printing and false for saving.
        /// </summary>
        void OnPrintClick(bool isPrint)
        {
            SourceManager.Instance.PlayButtonAudio();
            // Same millisecond throttle as ThermalPrint, based on LastPrintTime.
            if (mReportViewScreenshot.LastPrintTime + 5 > System.DateTime.Now.Ticks / 10000)
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",  TipPanelParam.Get().Init("提示", "操作过于频繁，请稍后重试！！", "确认",
                    () =>
                    {
                        
                    }));
                return;
            }
            // Chart lists are passed only when charts are inserted. Otherwise nulls are passed, so
            // stale cached data never reaches the report.
            if (isInsertChart)
            {
                mReportViewScreenshot.PrintCheckRecordInfo(isPrint,mContent.gameObject,
                    isInsertChart,mParam,mAdjustData,mRongheData,mLitiData);
            }
            else
            {
                mReportViewScreenshot.PrintCheckRecordInfo(isPrint,mContent.gameObject,
                    isInsertChart,mParam,null,null,null);
            }
        }

        /// <summary>
        /// Shows or hides the two dropdowns together with the charts.
        /// </summary>
        void IsInsertChartChanged(bool isInsert)
        {
            GameObjectTool.SetActiveSelf(mYanBieDropdown.gameObject,isInsert);
            GameObjectTool.SetActiveSelf(mShiBiaoDropdown.gameObject,isInsert);
            
            isInsertChart = isInsert;
            if (isInsertChart)
            {
                // Each chart is requested only if its list is still null. Otherwise the cached
                // list is redrawn, so toggling off and on does not refetch.
                if (mAdjustData == null)
                {
                    REQ_cmd_peopleadjustlist_req req = new REQ_cmd_peopleadjustlist_req(mParam.peopleid,1,10);
                    req.Send();
                }
                else
                {
                    RefreshAdjust();
                }

                if (mRongheData == null)
                {
                    REQ_cmd_peopleronghelist_req req = new REQ_cmd_peopleronghelist_req(mParam.peopleid,1,10);
                    req.Send();
                }
                else
                {
                    RefreshMixEye();
                }

                if (mLitiData == null)
                {
                    REQ_cmd_peoplelitishilist_req req = new REQ_cmd_peoplelitishilist_req(mParam.peopleid,1,10);
                    req.Send();
                }
                else
                {
                    Refresh3DEye();
                }
            }
            else
            {
                // Turning charts off only hides the panels. The cached lists are kept for the next
                // time the toggle is turned on.
                HideChart();
            }
        }

        /// <summary>
        /// Rebuilds the size options for the chosen eye and then requests data for the first size.
        /// </summary>
        void OnYanBieChanged(int eyeside)
        {
            ShiBiaoChangeWithYanBie(eyeside);
            // Setting the dropdown value to its current value raises no change event, so at 0 the
            // handler is called directly. Otherwise setting value to 0 triggers OnShiBiaoChanged
            // through its listener.
            if (mShiBiaoDropdown.value == 0)
            {
                mShiBiaoDropdown.RefreshShownValue();
                OnShiBiaoChanged(0);
            }
            else
            {
                mShiBiaoDropdown.value = 0;
            }
           
        }

        /// <summary>
        /// Requests adjustment history for the selected eye and size, and only while charts are
        /// inserted.
        /// </summary>
        void OnShiBiaoChanged(int arg0)
        {
            Logger.Log($"OnShiBiaoChanged arg0:{arg0}");
            if (isInsertChart)
            {
                // The captions are converted back to codes by looking them up in the full lists.
                // Dropdown indices would be wrong here, because the dropdowns hold only a subset.
                string yanbieText = mYanBieDropdown.captionText.text;
                int indexYB = mEyeside.IndexOf(yanbieText);
                // A caption missing from the list, such as an empty caption when there are no
                // options, logs an error and sends no request.
                if (indexYB<0)
                {
                    Logger.LogError("数据错误 yanbieText:" + yanbieText);
                    return;
                }
                string shibiaoText = mShiBiaoDropdown.captionText.text;
                int indexSB = mOptotypesize.IndexOf(shibiaoText);
                if (indexSB<0)
                {
                    Logger.LogError("数据错误 mShiBiaoDropdown.captionText.text:" + shibiaoText);
                    return;
                }
                Logger.Log($"REQ_cmd_peopleadjusteyelist_req indexYB:{indexYB},yanbieText:{yanbieText},indexSB:{indexSB},shibiaoText:{shibiaoText}");
                // The arguments are peopleid, 1, 10, the eye code and the size code. The reply
                // arrives in RefreshAdjust(Model_cmd_peopleadjusteyelist_over).
                REQ_cmd_peopleadjusteyelist_req req =
                    new REQ_cmd_peopleadjusteyelist_req(mParam.peopleid, 1, 10, (uint) indexYB, (uint) indexSB);
                req.Send();
            }
        }

        /// <summary>
        /// Places each visible panel in the next free slot, in the order adjustment, fusion, 3D.
        /// For example, with adjustment hidden, fusion goes to -1303 and 3D to -1902. Hidden panels
        /// keep their old position.
        /// </summary>
        void RefreshChartPos()
        {
            if (mAdjustPanl.activeSelf)
            {
                mAdjustPanl.GetComponent<RectTransform>().anchoredPosition = mChartPos[0];
                if (mRonghePanl.activeSelf)
                {
                    mRonghePanl.GetComponent<RectTransform>().anchoredPosition = mChartPos[1];
                    if (m3DEyePanl.activeSelf)
                    {
                        m3DEyePanl.GetComponent<RectTransform>().anchoredPosition = mChartPos[2];    
                    }
                }
                else
                {
                    if (m3DEyePanl.activeSelf)
                    {
                        m3DEyePanl.GetComponent<RectTransform>().anchoredPosition = mChartPos[1];    
                    }
                }
            }
            else if (mRonghePanl.activeSelf)
            {
                mRonghePanl.GetComponent<RectTransform>().anchoredPosition = mChartPos[0];
                if (m3DEyePanl.activeSelf)
                {
                    m3DEyePanl.GetComponent<RectTransform>().anchoredPosition = mChartPos[1];    
                }
            }
            else
            {
                if (m3DEyePanl.activeSelf)
                {
                    m3DEyePanl.GetComponent<RectTransform>().anchoredPosition = mChartPos[0];    
                }
            }
            
        }

        /// <summary>
        /// 通过眼别返回其真实的 Dropdown 的 index
        /// 因为存在情况：调节病没有双眼视标，exam_adjust_adjustOptionsInfo 则没有双眼的数据，按正常的逻辑拿到的 indexYB可能是0
        /// </summary>
        int GetRealYanBie(uint eyeside)
        {
            // Converts an eye code to its index in the current eye dropdown. For example, with
            // mCurEyeside holding right then left, code 0 (left) returns 1. A code not in the
            // dropdown logs an error and returns 0.
            string defaultContent = mEyeside[(int) eyeside];
            int index = mCurEyeside.IndexOf(defaultContent);
            if (index < 0)
            {
                Logger.LogError($"GetRealYanBie Error eyeside:{eyeside},defaultContent:{defaultContent}");
                mCurEyeside.ForEach(s=>Logger.LogError("GetRealYanBie Error mCurEyeside:"+s));
                return 0;
            }

            return index;
        }
        
        /// <summary>
        /// 通过视标类型返回其真实的 Dropdown 的 index
        /// 因为存在情况：调节病没有双眼视标，exam_adjust_adjustOptionsInfo 则没有双眼的数据，按正常的逻辑拿到的 indexYB可能是0
        /// </summary>
        int GetRealShiBiao(uint optotypesize)
        {
            // Converts a size code to its index in the current size dropdown in the same way,
            // returning 0 if it is not found.
            string defaultContent = mOptotypesize[(int) optotypesize];
            int index = mCurOptotypesize.IndexOf(defaultContent);
            if (index < 0)
            {
                Logger.LogError($"GetRealShiBiao Error optotypesize:{optotypesize},defaultContent:{defaultContent}");
                mCurOptotypesize.ForEach(s=>Logger.LogError("GetRealYanBie Error mCurEyeside:"+s));
                return 0;
            }

            return index;
        }

        /// <summary>
        /// Redraws the adjustment chart from mAdjustData, with exam_period plotted against the
        /// creation time. An empty or null list hides the panel.
        /// </summary>
        void RefreshAdjust()
        {
            if (mAdjustData!=null && mAdjustData.Count>0)
            {
                mAdjustPanl.SetActive(true);
                // Clears x-axis labels and previous series before adding one fresh line series, so
                // repeated refreshes do not stack lines.
                mAdjustLine.xAxes[0].ClearData();
                mAdjustLine.xAxes[0].splitNumber = 10;
                mAdjustLine.RemoveData();
                mAdjustLine.AddSerie(SerieType.Line);
                // The first item's eye and size decide which dropdown entries are selected.
                Model_cmd_peopleadjustlist_sucItem mod = mAdjustData[0];
                
                Logger.Log($"RefreshAdjust mYanBieDropdown.value will set:{(int)mod.eyeside},mShiBiaoDropdown.value will set:{(int)mod.optotypesize}");
                
                // SetValueWithoutNotify avoids triggering OnYanBieChanged or OnShiBiaoChanged,
                // which would send another request and loop back here. The size options are
                // rebuilt for the chosen eye before the size index is looked up.
                int indexYB = GetRealYanBie(mod.eyeside);
                mYanBieDropdown.SetValueWithoutNotify(indexYB);
                
                ShiBiaoChangeWithYanBie(indexYB);
                
                int indexSB = GetRealShiBiao(mod.optotypesize);
                mShiBiaoDropdown.SetValueWithoutNotify(indexSB);
                
                // Captions are refreshed explicitly because silent value changes and rebuilt
                // options do not update them.
                mYanBieDropdown.RefreshShownValue();
                mShiBiaoDropdown.RefreshShownValue();

                // The series name is the eye label for the full eye code, not the dropdown index.
                mAdjustLine.series.GetSerie(0).name = GetYBContent((int) mod.eyeside);
                mAdjustLine.series.GetSerie(0).lineType = LineType.Smooth;
                mAdjustLine.legend.show = true;
                mAdjustLine.legend.location = Location.defaultBottom;
                // Legend sits at the bottom, pushed 60 units below the default.
                mAdjustLine.legend.location.bottom = -60;
                
                // A single record is added twice, so the chart has two identical points to draw a
                // line between.
                if (mAdjustData.Count ==1)
                {
                    for (int i = 0; i <= 1; i++)
                    {
                        mAdjustLine.AddXAxisData(Tool.GetDateStr(mAdjustData[0].createtime, "yyyy/MM/dd\nHH:mm:ss"));
                        mAdjustLine.AddData(0, mAdjustData[0].exam_period);    
                    }
                }
                else
                {
                    for (int i = 0; i < mAdjustData.Count; i++)
                    {
                        mAdjustLine.AddXAxisData(Tool.GetDateStr(mAdjustData[i].createtime,"yyyy/MM/dd\nHH:mm:ss"));
                        mAdjustLine.AddData(0, mAdjustData[i].exam_period);
                    }
                }
                
                RefreshChartPos();
            }
            else
            {
                mAdjustPanl.SetActive(false);
            }
        }

        /// <summary>
        /// 通过眼别matchRule视标类型
        /// </summary>
        void ShiBiaoChangeWithYanBie(int eyeside)
        {
            mShiBiaoDropdown.options.Clear();
            mCurOptotypesize.Clear();
            Logger.Log($"OnYanBieChanged eyeside:{eyeside}");
            // eyeside is the dropdown index; mEyeDictList is keyed by eye code, and mCurEyeside
            // maps one to the other.
            eyeside = eyeside >= 0 && eyeside < mCurEyeside.Count ? mEyeside.IndexOf(mCurEyeside[eyeside]) : eyeside;
            // An eye with no recorded sizes leaves the size dropdown empty.
            if (mEyeDictList.ContainsKey(eyeside))
            {
                List<int> list = mEyeDictList[eyeside];
                Logger.Log($"OnYanBieChanged list.Count:{list.Count}");
                string opContent = "";
                foreach (var op in list)
                {
                    Logger.Log($"op:{op}");
                    // Each recorded size code indexes the full list. The label is added both to
                    // mCurOptotypesize and to the dropdown, so the two stay aligned index for
                    // index.
                    opContent = mOptotypesize[op];
                    Logger.Log("OnYanBieChanged opContent:"+opContent);
                    mCurOptotypesize.Add(opContent);
                    mShiBiaoDropdown.options.Add(new Dropdown.OptionData(opContent));
                }
            }
        }
        
        /// <summary>
        /// Handles the unfiltered adjustment history: the list is cached and then drawn.
        /// </summary>
        public void RefreshAdjust(Model_cmd_peopleadjustlist_over mod)
        {
            mAdjustData = mod.itemList;
            RefreshAdjust();
        }

        /// <summary>
        /// Handles the eye- and size-filtered history requested from the dropdowns or from the
        /// eye-list handler.
        /// </summary>
        public void RefreshAdjust(Model_cmd_peopleadjusteyelist_over mod)
        {
            mAdjustData = mod.itemList;
            RefreshAdjust();
        }

        /// <summary>
        /// Rebuilds both dropdowns and mEyeDictList from the eye-list result, then requests the
        /// history for eye code 0 and size code 0.
        /// </summary>
        public void RefreshAdjust(Model_cmd_peopleeyelist_over mod)
        {
            List<Model_cmd_peopleeyelist_sucItem> itemList = mod.itemList;
            mYanBieDropdown.options.Clear();
            mShiBiaoDropdown.options.Clear();
            mCurOptotypesize.Clear();
            mCurEyeside.Clear();
            mEyeDictList = new Dictionary<int, List<int>>();
            int eyeside = 0;
            int optotypesize = 0;
            foreach (var item in itemList)
            {
                eyeside = (int)item.eyeside;
                optotypesize = (int)item.optotypesize;
                Logger.Log($"eyeside:{eyeside},optotypesize:{optotypesize}");
                // The first time an eye code appears, it adds a dropdown entry, so eyes are listed
                // in first-seen order. For example, items (1,2), (1,5), (0,3) give the options
                // right, left and the map {1:[2,5], 0:[3]}.
                if (!mEyeDictList.ContainsKey(eyeside))
                {
                    mEyeDictList.Add(eyeside,new List<int>());
                    string content = GetYBContent(eyeside);
                    mCurEyeside.Add(content);
                    mYanBieDropdown.options.Add(new Dropdown.OptionData(content));
                }
                
                // Sizes are appended in arrival order without removing repeats.
                mEyeDictList[eyeside].Add(optotypesize);
            }
            // Requests history for eye code 0 and size code 0. RefreshAdjust then syncs the
            // dropdowns to whatever the first returned item holds.
            REQ_cmd_peopleadjusteyelist_req req = new REQ_cmd_peopleadjusteyelist_req(mParam.peopleid,1,10, 0, 0);
            req.Send();
            Logger.Log("RefreshAdjust");
        }

        /// <summary>
        /// Redraws the fusion chart with two series against the creation time. An empty or null
        /// list hides the panel.
        /// </summary>
        void RefreshMixEye()
        {
            if (mRongheData!=null && mRongheData.Count>0)
            {
                mRonghePanl.SetActive(true);
                mRongheLine.xAxes[0].ClearData();
                mRongheLine.xAxes[0].splitNumber = 10;
                mRongheLine.RemoveData();
                mRongheLine.AddSerie(SerieType.Line);
                mRongheLine.AddSerie(SerieType.Line);
                mRongheLine.series.GetSerie(0).name = "集合";
                mRongheLine.series.GetSerie(0).lineType = LineType.Smooth;
                mRongheLine.series.GetSerie(1).name = "散开";
                mRongheLine.series.GetSerie(1).lineType = LineType.SmoothDash;
                mRongheLine.legend.show = true;
                mRongheLine.legend.location = Location.defaultBottom;
                mRongheLine.legend.location.bottom = -60;
                // A single record is duplicated to give each line two points.
                if (mRongheData.Count==1)
                {
                    for (int i = 0; i <=1; i++)
                    {
                        mRongheLine.AddXAxisData(Tool.GetDateStr(mRongheData[0].createtime,"yyyy/MM/dd\nHH:mm:ss"));
                        // 999 is plotted as 0. The divide series is negated, so it sits below the
                        // axis, for example 12 becomes -12.
                        mRongheLine.AddData(0, mRongheData[0].exam_rh_fucou == 999 ? 0 : mRongheData[0].exam_rh_fucou);
                        mRongheLine.AddData(1, mRongheData[0].exam_rh_divide == 999 ? 0 : mRongheData[0].exam_rh_divide * -1);    
                    }
                }
                else
                {
                    for (int i = 0; i < mRongheData.Count; i++)
                    {
                        mRongheLine.AddXAxisData(Tool.GetDateStr(mRongheData[i].createtime,"yyyy/MM/dd\nHH:mm:ss"));
                        mRongheLine.AddData(0, mRongheData[i].exam_rh_fucou == 999 ? 0 : mRongheData[i].exam_rh_fucou);
                        mRongheLine.AddData(1, mRongheData[i].exam_rh_divide == 999 ? 0 : mRongheData[i].exam_rh_divide * -1);
                    }
                }
                
                RefreshChartPos();
            }
            else
            {
                mRonghePanl.SetActive(false);
            }
        }
        
        public void RefreshMixEye(Model_cmd_peopleronghelist_over mod)
        {
            mRongheData = mod.itemList;
            RefreshMixEye();
        }

        /// <summary>
        /// Redraws the stereo chart from mLitiData. An empty or null list hides the panel.
        /// </summary>
        void Refresh3DEye()
        {
            Debug.Log("init");
            if (mLitiData!=null && mLitiData.Count>0)
            {
                m3DEyePanl.SetActive(true);
                m3DEyeLine.xAxes[0].ClearData();
                m3DEyeLine.xAxes[0].splitNumber = 10;
                m3DEyeLine.RemoveData();
                m3DEyeLine.AddSerie(SerieType.Line);
                m3DEyeLine.series.GetSerie(0).name = "立体视";
                m3DEyeLine.series.GetSerie(0).lineType = LineType.Smooth;
                m3DEyeLine.legend.show = true;
                m3DEyeLine.legend.location = Location.defaultBottom;
                m3DEyeLine.legend.location.bottom = -60;
                if (mLitiData.Count==1)
                {
                    for (int i = 0; i <=1; i++)
                    {
                        m3DEyeLine.AddXAxisData(Tool.GetDateStr(mLitiData[0].createtime,"yyyy/MM/dd\nHH:mm:ss"));
                        // 999 is plotted as 1200, which GetIndexByStere maps to the lowest
                        // position, 1.
                        m3DEyeLine.AddData(0, mLitiData[0].exam_stere == 999 ? 1200 : mLitiData[0].exam_stere);    
                    }
                }
                else
                {
                    for (int i = 0; i < mLitiData.Count; i++)
                    {
                        m3DEyeLine.AddXAxisData(Tool.GetDateStr(mLitiData[i].createtime,"yyyy/MM/dd\nHH:mm:ss"));
                        m3DEyeLine.AddData(0, mLitiData[i].exam_stere == 999 ? 1200 : mLitiData[i].exam_stere);
                    }
                }
                
                RefreshChartPos();
            }
            else
            {
                m3DEyePanl.SetActive(false);
            }
        }
        
        public void Refresh3DEye(Model_cmd_peoplelitishilist_over mod)
        {
            mLitiData = mod.itemList;
            Refresh3DEye();
        }

        /// <summary>
        /// Maps a difficulty code to its display symbol. Codes outside 0 to 3 give an empty string.
        /// </summary>
        string GetDifficultContent(uint v)
        {
            Logger.Log($"GetDifficultContent v:{v}");
            switch (v)
            {
                case 0:
                    return "/";
                case 1:
                    return "+";
                case 2:
                    return "-";
                case 3:
                    return "±";
                default:
                    return "";
            }
        }
        
        /// <summary>
        /// Eye code to label. The code must be 0, 1 or 2.
        /// </summary>
        string GetYBContent(int eyeside)
        {
            return mEyeside[eyeside];
        }

        /// <summary>
        /// Scales vision to 0 to 9 by dividing by 4, so 20 maps to 5. Negative values give 0, and
        /// anything above 36 gives 9.
        /// </summary>
        private float GetIndexByVision(float vision)
        {
            if (vision>36)
            {
                return 9f;
            }
            else if (vision<0)
            {
                return 0f;
            }
            else
            {
                return vision / 4;    
            }
        }
        
        /// <summary>
        /// Uses the absolute value, so negated divide values place like positive ones. The value is
        /// divided by 3 up to 45, so 30 maps to 10, and anything above 45 gives 15.
        /// </summary>
        private float GetIndexByBlend(float blend)
        {
            float absBlend = Mathf.Abs(blend);
            if (absBlend>=0 && absBlend <=45.0f)
            {
                return absBlend / 3;    
            }
            else if (absBlend > 45.0f)
            {
                return 15.0f;
            }
            else
            {
                return 0f;
            }
        }
        
        /// <summary>
        /// Piecewise linear and decreasing: 1200 or more gives 1, 800 gives 2, 400 gives 3, 200
        /// gives 4, 100 gives 5, 60 gives 6, 40 gives 7, 20 gives 8, and 0 or less gives 9. For
        /// example, 600 gives 3 - 200/400 = 2.5, and 10 gives 9 - 10/20 = 8.5.
        /// </summary>
        private float GetIndexByStere(float stere)
        {
            if (stere>=1200)
            {
                return 1f;
            }
            else if (stere>=800)
            {
                return 2f-((stere-800)/400.0f);
            }
            else if (stere>=400)
            {
                return 3f-((stere-400)/400.0f);
            }
            else if (stere>=200)
            {
                return 4f-((stere-200)/200.0f);
            }
            else if (stere>=100)
            {
                return 5f-((stere-100)/100.0f);
            }
            else if (stere>=60)
            {
                return 6f-((stere-60)/40.0f);
            }
            else if (stere>=40)
            {
                return 7f-((stere-40)/20.0f);
            }
            else if (stere>=20)
            {
                return 8f-((stere-20)/20.0f);
            }
            else if (stere>0)
            {
                return 9f-(stere/20.0f);
            }
            return 9f;
        }
    }
}
