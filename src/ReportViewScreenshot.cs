/*
 * Builds printable report layouts on a UI canvas, captures the render texture to PNG files and,
 * when asked, hands those files to an Android PDF print call. There are four kinds of layout: a
 * training-record list, a vision-function examination sheet, a manually entered check sheet and
 * trend line charts. Each public Print* entry point follows the same order: it resets the per-job
 * path list, calls ClearPrefab to hide every content child, fills and activates one panel, then
 * starts a coroutine. The coroutine waits a frame, calls SaveImage, waits again, stamps
 * LastPrintTime and then either calls PrintReport or shows a saved tip. InitUI, run from Awake,
 * must have resolved every cached panel, chart and the output folder before any entry point is
 * used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XCharts;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Unity component that owns the report canvas. Every UI reference it uses is looked up once by
    /// hierarchy path in InitUI, so renaming or moving a child object in the scene breaks the
    /// matching lookup.
    /// </summary>
    public class ReportViewScreenshot : MonoBehaviour
    {
        /// <summary>
        /// Set to DateTime.Now.Ticks / 10000 after the first image of a job is written. Ticks are
        /// 100 ns units, so the value counts milliseconds on that same epoch.
        /// </summary>
        public long LastPrintTime;
        /// <summary>
        /// Report heading and date line. ClearPrefab hides both, and only the two examination
        /// report paths turn them back on.
        /// </summary>
        Text mTitle;
        Text mCreatTimeTx;
        /// <summary>
        /// Parent whose direct children are the report sections. ClearPrefab deactivates every one
        /// of them, so each job must re-activate the section it fills.
        /// </summary>
        GameObject mContent;

        #region 训练
        /// <summary>
        /// Header block of the training-record report, filled field by field in PrintTrainRecord.
        /// </summary>
        GameObject mTrainInfo;

        #endregion

        #region 检查
        /// <summary>
        /// Sheet for device examination results, filled by ShowCheckRecordInfo.
        /// </summary>
        GameObject mCheckInfo;

        #region 自测数据
        /// <summary>
        /// Sheet for manually entered examination values, filled by SaveCheckSelfRecordInfo.
        /// </summary>
        GameObject mCheckSelfInfo;

        #endregion

        #endregion


        #region LOG记录条目
        /// <summary>
        /// Cached row for a non-accommodation training record: the instantiated row object plus its
        /// Text cells. It is a struct, but its fields are references, so passing it by value to
        /// SetRecordGo still writes into the live row.
        /// </summary>
        struct TrainRecordGo
        {
            public GameObject go;
            public Text startTimeTx;
            public Text kindTx;
            public Text sumTimeTx;
            public Text eyeTx;
            public Text sizeTx;
            public Text divideTx;
            public Text fucouTx;
            public Text stereTx;
            public Text accuracyTx;
            public Text scoreTx;
        }
        /// <summary>
        /// Cached row for an accommodation training record (traintype tens digit 1). The _p and _n
        /// fields are paired cells filled from the record's positive and negative side values.
        /// </summary>
        struct TrainAdjustRecordGo
        {
            public GameObject go;
            public Text startTimeTx;
            public Text kindTx;
            public Text sumTimeTx;
            public Text eyeTx;
            public Text periodTx;

            public Text tx_param_p;
            public Text tx_param_n;

            public Text tx_kssb_p;
            public Text tx_kssb_n;

            public Text tx_jssb_p;
            public Text tx_jssb_n;

            public Text tx_fsjz_p;
            public Text tx_fsjz_n;
            public Text tx_accuracy_p;
            public Text tx_accuracy_n;
            public Text scoreTx;

        }
        /// <summary>
        /// Passed to GameObjectTool.AddChild with mGrid as the parent; each record row is the
        /// object that call returns.
        /// </summary>
        GameObject mItem;//普通项目的模版
        GameObject mAdjustItem;//调节项目的模版

        /// <summary>
        /// Container for record rows. ClearPrefab destroys its children before each job so rows do
        /// not pile up across prints.
        /// </summary>
        GameObject mGrid;
        #endregion


        /// <summary>
        /// Resolves all references as soon as the component wakes, before any Print* call can use
        /// them.
        /// </summary>
        void Awake()
        {
            InitUI();
        }

        /// <summary>
        /// Caches panels and charts by name under mContent. Each LineChart is found as a child
        /// named "LineChart" under its own panel. The Panl trio is used for the combined
        /// examination charts, and the Chart trio for the single-chart prints.
        /// </summary>
        public void InitUI()
        {
            // Default output folder is a "ReportScreenshot" directory beside the application data
            // folder. On Android, SaveImage replaces it with a fixed device folder before each
            // capture.
            fileName = new DirectoryInfo(Application.dataPath + "\\..\\")?.ToString() + "ReportScreenshot/";
            mTitle = transform.Find("Dialog/Title").GetComponent<Text>();
            mCreatTimeTx = transform.Find("Dialog/checkTimeTx").GetComponent<Text>();

            mContent = transform.Find("Dialog/DialogContent").gameObject;
            // The sections below are all children of mContent, so ClearPrefab's deactivation loop
            // covers them when they are direct children.
            mTrainInfo = GameObjectTool.FindChildObj(mContent, "TrainInfo");
            mCheckInfo = GameObjectTool.FindChildObj(mContent, "CheckInfo");
            mCheckSelfInfo = GameObjectTool.FindChildObj(mContent, "CheckSelfInfo");

            // Both row templates live under mContent, so ClearPrefab hides them as well. Rows are
            // activated individually in SetRecordGo and SetAdjustRecordGo.
            mItem = GameObjectTool.FindChildObj(mContent, "ContentCeil");
            mAdjustItem = GameObjectTool.FindChildObj(mContent, "ContentAdjustCeil");

            mGrid = GameObjectTool.FindChildObj(mContent, "grid");

            mAdjustPanl = GameObjectTool.FindChildObj(mContent, "AdjustPanl");//调节 panl
            mRonghePanl = GameObjectTool.FindChildObj(mContent, "RonghePanl");
            m3DEyePanl = GameObjectTool.FindChildObj(mContent, "3DEyePanl");

            mAdjustChart = GameObjectTool.FindChildObj(mContent, "AdjustChart");//调节 chart
            mRongheChart = GameObjectTool.FindChildObj(mContent, "RongheChart");
            m3DEyeChart = GameObjectTool.FindChildObj(mContent, "3DEyeChart");

            // These three charts share a page and are stacked by PrintCheckRecordChart.
            mAdjustLine = GameObjectTool.GetChildUIScript<LineChart>(mAdjustPanl, "LineChart");
            mRongheLine = GameObjectTool.GetChildUIScript<LineChart>(mRonghePanl, "LineChart");
            m3DEyeLine = GameObjectTool.GetChildUIScript<LineChart>(m3DEyePanl, "LineChart");

            //检查
            mAdjustChartLine = GameObjectTool.GetChildUIScript<LineChart>(mAdjustChart, "LineChart");
            // Charts used alone by PrintAdjustCheckChart, PrintRongheCheckChart and
            // PrintLitiCheckChart.
            mRongheChartLine = GameObjectTool.GetChildUIScript<LineChart>(mRongheChart, "LineChart");
            m3DEyeChartLine = GameObjectTool.GetChildUIScript<LineChart>(m3DEyeChart, "LineChart");


        }
        /// <summary>
        /// Starts a fresh path list for one print job, so PrintReport only sends images captured
        /// since the entry point ran.
        /// </summary>
        void InitPrintFilePaths()
        {
            if (printFilePaths == null)
            {
                printFilePaths = new List<string>();
            }
            // Clearing rather than reallocating keeps the same list instance when one already
            // exists.
            if (printFilePaths.Count > 0)
            {
                printFilePaths.Clear();
            }
        }
        /// <summary>
        /// Records one captured file path. Creating the list lazily lets SaveImage run even if no
        /// entry point initialised it.
        /// </summary>
        void AddPrintFilePaths(string path)
        {
            if (printFilePaths == null)
            {
                printFilePaths = new List<string>();
            }
            printFilePaths.Add(path);
        }

        /// <summary>
        /// Resets the canvas to a blank state: the title and date are hidden, every direct child of
        /// mContent is hidden, and all record rows are destroyed.
        /// </summary>
        public void ClearPrefab()
        {
            mTitle.gameObject.SetActive(false);
            mCreatTimeTx.gameObject.SetActive(false);

            // The child count is read once before the loop. Deactivating does not change it, so
            // each index stays valid.
            int childCount = mContent.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                mContent.transform.GetChild(i).gameObject.SetActive(false);
            }
            // Destroy in Unity takes effect at the end of the frame, so the children still exist
            // during this loop and the fixed count and indexes stay correct.
            childCount = mGrid.transform.childCount;
            if (childCount > 0)
            {
                for (int i = 0; i < childCount; i++)
                {
                    Destroy(mGrid.transform.GetChild(i).gameObject);
                }
            }
        }

        /// <summary>
        /// Creates one ordinary record row under mGrid and looks up its cells by their fixed child
        /// names. A missing name leaves that field as whatever GetChildUIScript returns for it.
        /// </summary>
        TrainRecordGo AddRecordGos()
        {
            TrainRecordGo rg = new TrainRecordGo();
            // The row is attached to mGrid, so the next ClearPrefab will destroy it.
            rg.go = GameObjectTool.AddChild(mGrid, mItem);
            rg.startTimeTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_tm");
            rg.kindTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_kind");
            rg.sumTimeTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_sumTime");
            rg.eyeTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_eye");
            rg.sizeTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_size");
            rg.divideTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_divide");
            rg.fucouTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_fucou");
            rg.stereTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_stere");
            rg.accuracyTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_accuracy");
            rg.scoreTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_score");

            return rg;
        }
        /// <summary>
        /// Same as AddRecordGos but uses the accommodation template, which has the paired positive
        /// and negative cells.
        /// </summary>
        TrainAdjustRecordGo AddAdjustRecordGos()
        {
            TrainAdjustRecordGo rg = new TrainAdjustRecordGo();
            rg.go = GameObjectTool.AddChild(mGrid, mAdjustItem);
            rg.startTimeTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_tm");
            rg.kindTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_kind");
            rg.sumTimeTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_sumTime");
            rg.eyeTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_eye");
            rg.periodTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_period");
            
            rg.tx_param_p = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_param_p");
            rg.tx_param_n = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_param_n");
        
            rg.tx_kssb_p = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_kssb_p");
            rg.tx_kssb_n = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_kssb_n");
            
            rg.tx_jssb_p = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_jssb_p");
            rg.tx_jssb_n = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_jssb_n");
            
            rg.tx_fsjz_p = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_fsjz_p");
            rg.tx_fsjz_n = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_fsjz_n");
            rg.tx_accuracy_p = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_accuracy_p");
            rg.tx_accuracy_n = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_accuracy_n");
            rg.scoreTx = GameObjectTool.GetChildUIScript<Text>(rg.go, "tx_score");
            
            return rg;
        }

        /// <summary>
        /// Fills an accommodation row from one record. RefreshList only calls it when traintype /
        /// 10 == 1, so the inner branch always runs on that path. Accuracy, score and timing are
        /// written for any type.
        /// </summary>
        void SetAdjustRecordGo(TrainAdjustRecordGo rg, Model_cmd_peopletrainlist_sucItem it)
        {
            // The format string puts the date and the time on separate lines of the cell.
            rg.startTimeTx.text = Tool.GetDateStr(it.createtime,"yyyy/MM/dd\nHH:mm:ss");

            GameObjectTool.SetText(rg.kindTx, TrainParamUnit.GetTrainKindNameByTrainType(it.traintype));
            // Shows trained over total, with each value divided by 60, followed by a minutes
            // label.
            GameObjectTool.SetText(rg.sumTimeTx, (it.traintime / 60) + "/" + (it.sumtime / 60) + "(分钟)");

            // The tens digit of traintype selects the training family. 11, 12 and 13 all give 1
            // here.
            if (it.traintype / 10 == 1) {//调节
                string[] eyeTxt = new string[] { "左眼", "右眼", "双眼" };
                // eyeNMT indexes left, right, both, so it must be 0 to 2, or the array access
                // throws.
                GameObjectTool.SetText(rg.eyeTx, eyeTxt [it.eyeNMT]);
                // PicsizeType 0 uses the decimal acuity table, any other value the 20/x table.
                string[] picsizeTxt = it.PicsizeType == 0
                    ? new[] { "0.1", "0.12", "0.15", "0.2", "0.25", "0.3", "0.4", "0.5", "0.6", "0.7", "0.8", "0.9", "1.0", "1.2", "1.5" }
                    : new[] { "20/50", "20/40", "20/30", "20/20" };
                // Start-size cells come from POriPicSize and NOriPicSize, end-size cells from
                // picsize and NPicSize. Each must be a valid index into the table chosen above;
                // for example, PicsizeType 1 allows only 0 to 3.
                GameObjectTool.SetText(rg.tx_kssb_p, picsizeTxt [it.POriPicSize]);
                GameObjectTool.SetText(rg.tx_kssb_n, picsizeTxt [it.NOriPicSize]);
                GameObjectTool.SetText(rg.tx_jssb_p, picsizeTxt [it.picsize]);
                GameObjectTool.SetText(rg.tx_jssb_n, picsizeTxt [it.NPicSize]);
                // A null Relax or Nervous value is shown as an empty cell.
                GameObjectTool.SetText(rg.tx_fsjz_p, it.Relax ?? "");
                GameObjectTool.SetText(rg.tx_fsjz_n, it.Nervous ?? "");
                // Lens-setting labels indexed by the per-eye parameter fields. Index 0 and 1 are
                // non-dioptre settings, and index 2 onward are dioptre strengths.
                string[] param = new string[] { "遮挡", "红蓝", "-1.50D", "+1.50D", "-2.0D", "+2.0D", "-2.50D", "+2.50D", "-3.0D", "+3.0D", "-4.0D", "-5.0D" };
                // Type 11 uses the left-eye settings, 12 the right-eye settings, and 13 shows
                // both. Other accommodation types leave the parameter cells as the template had
                // them.
                if (it.traintype == 11) {
                    GameObjectTool.SetText(rg.tx_param_p, param [it.lefteyepositive]);
                    GameObjectTool.SetText(rg.tx_param_n, param [it.lefteyenegative]);
                } else if (it.traintype == 12) {
                    GameObjectTool.SetText(rg.tx_param_p, param [it.righteyepositive]);
                    GameObjectTool.SetText(rg.tx_param_n, param [it.righteyenegative]);
                } else if (it.traintype == 13) {
                    // Example: lefteyepositive 2 and righteyepositive 3 give "L:-1.50D R:+1.50D".
                    GameObjectTool.SetText(rg.tx_param_p, "L:" + param [it.lefteyepositive] + "" + " R:" + param [it.righteyepositive] + "");
                    GameObjectTool.SetText(rg.tx_param_n, "L:" + param [it.lefteyenegative] + "" + " R:" + param [it.righteyenegative] + "");
                }

                // The value is shown as stored with a cpm suffix. No conversion is applied.
                GameObjectTool.SetText(rg.periodTx, it.averageperiod + "cpm/分钟");
            }
            // A blank accuracy string gives an empty cell. Otherwise it is parsed as a fraction
            // and scaled, so "0.856" shows "85.6%" and "1" shows "100%".
            GameObjectTool.SetText(rg.tx_accuracy_p, string.IsNullOrWhiteSpace(it.PosAccuracy) ? "" : (float.Parse(it.PosAccuracy) * 100f).ToString("0.##") + "%");
            GameObjectTool.SetText(rg.tx_accuracy_n, string.IsNullOrWhiteSpace(it.NegAccuracy) ? "" : (float.Parse(it.NegAccuracy) * 100f).ToString("0.##") + "%");
            // score is formatted with ToString, so the ?? fallback only matters if that returns
            // null.
            GameObjectTool.SetText(rg.scoreTx, it.score.ToString() ?? "");
            rg.go.SetActive(true);
        }

        /// <summary>
        /// Fills a row for suppression (tens 2), fusion (tens 3) or stereo (tens 4) training. For
        /// any other tens digit, only the time, kind, accuracy and score cells are written.
        /// </summary>
        void SetRecordGo(TrainRecordGo rg, Model_cmd_peopletrainlist_sucItem it)
        {
            rg.startTimeTx.text = Tool.GetDateStr(it.createtime,"yyyy/MM/dd\nHH:mm:ss");

            GameObjectTool.SetText(rg.kindTx, TrainParamUnit.GetTrainKindNameByTrainType(it.traintype));
            GameObjectTool.SetText(rg.sumTimeTx, (it.traintime / 60) + "/" + (it.sumtime / 60) + "(分钟)");

            // Integer division drops the units digit, so for example 23 becomes 2.
            long traintypeTen = it.traintype / 10;
            if (traintypeTen == 2) {//抑制 traintype
                string[] eyeTxt = new string[] { "左眼抑制", "右眼抑制", "交替抑制" };
                // eyeNMT must be 0 to 2 here; for fusion and stereo it must be 0 or 1.
                GameObjectTool.SetText(rg.eyeTx, eyeTxt [it.eyeNMT]);
                string[] machinegearTxt = new string[] { "5度", "3度" };
                // Suppression guards the size index and shows "-" when it is out of range. The
                // fusion branch below indexes the same table without that guard.
                if (it.picsize < machinegearTxt.Length) {
                    GameObjectTool.SetText(rg.sizeTx, machinegearTxt [it.picsize]);
                } else {
                    GameObjectTool.SetText(rg.sizeTx, "-");
                }
                GameObjectTool.SetText(rg.divideTx, "-");
                GameObjectTool.SetText(rg.fucouTx, "-");
                GameObjectTool.SetText(rg.stereTx, "-");
            } else if (traintypeTen == 3) {//融合 traintype
                string[] eyeTxt = new string[] { "近融合", "远融合" };
                GameObjectTool.SetText(rg.eyeTx, eyeTxt [it.eyeNMT]);
                string[] machinegearTxt = new string[] { "5度", "3度" };
                GameObjectTool.SetText(rg.sizeTx, machinegearTxt [it.picsize]);
                string divideTxt = "";
                // 999 means no value and shows "-", and 1000 shows the below-range label. Any
                // other value is shown negated with a prism sign, so 14 gives "-14Δ".
                if (it.exam_rh_divide == 999) {
                    divideTxt = "-";
                } else if (it.exam_rh_divide == 1000) {
                    divideTxt = "<-47Δ";
                } else {
                    divideTxt = "-" + it.exam_rh_divide.ToString() + "Δ";
                }
                GameObjectTool.SetText(rg.divideTx, divideTxt);
                string fucouTxt = "";
                // Mirrors divergence with a plus sign: 20 gives "+20Δ", and 1000 gives the
                // above-range label.
                if (it.exam_rh_fucou == 999) {
                    fucouTxt = "-";
                } else if (it.exam_rh_fucou == 1000) {
                    fucouTxt = ">47Δ";
                } else {
                    fucouTxt = "+" + it.exam_rh_fucou.ToString() + "Δ";
                }
                GameObjectTool.SetText(rg.fucouTx, fucouTxt);
                GameObjectTool.SetText(rg.stereTx, "-");
            } else if (traintypeTen == 4) {
                string[] eyeTxt = new string[] { "近立体", "远立体" };
                GameObjectTool.SetText(rg.eyeTx, eyeTxt [it.eyeNMT]);
                GameObjectTool.SetText(rg.sizeTx, "-");
                GameObjectTool.SetText(rg.divideTx, "-");
                GameObjectTool.SetText(rg.fucouTx, "-");
                // Stereo is shown with a trailing seconds mark, for example 60 gives 60", and 999
                // gives "-".
                GameObjectTool.SetText(rg.stereTx, it.exam_stere == 999 ? "-" : it.exam_stere + "\"");
            }
            // Unlike the accommodation row, accuracy here is parsed without a blank check, so it
            // must hold a number or float.Parse throws.
            GameObjectTool.SetText(rg.accuracyTx, (float.Parse(it.accuracy) * 100f).ToString("0.##") + "%");
            GameObjectTool.SetText(rg.scoreTx, it.score.ToString() ?? "");

            rg.go.SetActive(true);

        }

        /// <summary>
        /// Builds one row per record, in list order, under mGrid. The grid is only activated when
        /// at least one record exists; an empty list returns early and leaves the grid hidden by
        /// ClearPrefab.
        /// </summary>
        public void RefreshList(Model_cmd_peopletrainlist_over mod)
        {
            List<Model_cmd_peopletrainlist_sucItem> lst = mod.itemList;
            int len = lst.Count;
            // Returning here also skips mGrid.SetActive, so an empty report shows no list area at
            // all.
            if (len == 0) {
                return;
            }
            for (int i = 0; i < len; i++) {
                long traintypeTen = lst [i].traintype / 10;
                // Tens digit 1 selects the accommodation template, and everything else uses the
                // ordinary template.
                if (traintypeTen - 1 == 0) {//调节
                    TrainAdjustRecordGo rg = AddAdjustRecordGos();
                    SetAdjustRecordGo(rg, lst [i]);
                    // Rows are placed by position in the list, not by template. Each row sits 120
                    // units below the previous one, so the fourth row (i = 3) is at y = -360.
                    rg.go.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -120 * i, 0);
                } else {//其他项
                    TrainRecordGo rg = AddRecordGos();
                    SetRecordGo(rg, lst [i]);
                    rg.go.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -120 * i, 0);
                }
			
            }
            mGrid.SetActive(true);
        }

        /// <summary>
        /// Training report: resets paths, clears the canvas, fills the patient header, builds the
        /// row list, then captures and optionally prints in CommonSavePrintEnum. The coroutine
        /// captures a frame later, after these UI changes have had a chance to lay out.
        /// </summary>
        public void PrintTrainRecord(bool isPrint,PlayerUnit player,Model_cmd_peopletrainlist_over mod)
        {
            // Must run before the capture coroutine so this job's path list starts empty.
            InitPrintFilePaths();
            ClearPrefab();
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_title"), UserManager.HospitalName + "训练记录");
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_name"), player.Name);
            // Age is the difference in calendar years only; month and day are ignored.
            int age = DateTime.Today.Year - Tool.GetDateTime(player.Birthday).Year;
            // A result of 0 is shown as 1.
            if (age == 0) {
                age = 1;
            }
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_age"), age.ToString() ?? "");
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_sex"), player.Sex);
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_phone"), player.Telphone);
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_nude_left"), player.Llefteye);
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_nude_right"), player.Lrighteye);
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_cav_left"), player.Jlefteye);
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_cav_right"), player.Jrighteye);
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_Lds"), player.Lds);
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_Ldc"), player.Ldc);
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_Lquguang"), player.Lquguang);
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_Rds"), player.Rds);
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_Rdc"), player.Rdc);
            GameObjectTool.SetText(GameObjectTool.GetChildUIScript<Text>(mTrainInfo, "tx_Rquguang"), player.Rquguang);
            mTrainInfo.SetActive(true);

            // Rows are added after the header so the whole page is populated before the
            // coroutine's first frame wait.
            RefreshList(mod);
            StartCoroutine(CommonSavePrintEnum(isPrint));
        }
        #region 检查
        /// <summary>
        /// Examination report entry point. The capture work runs in SaveCheckRecordInfo. When
        /// isInset is true, the three data lists are read with Count, so they must be non-null
        /// then. The content argument is passed on but not read here or in that coroutine.
        /// </summary>
        public void PrintCheckRecordInfo(bool isPrint, GameObject content, bool isInset, Model_cmd_peoplecheckid_suc mParam, List<Model_cmd_peopleadjustlist_sucItem> adjustData, List<Model_cmd_peopleronghelist_sucItem> rongheData, List<Model_cmd_peoplelitishilist_sucItem> litiData)
        {
            InitPrintFilePaths();
            ClearPrefab();

            // The sheet is filled inside the coroutine, so the first yield there gives the layout
            // a frame before capture.
            StartCoroutine(SaveCheckRecordInfo(isPrint, content, isInset, mParam, adjustData, rongheData, litiData));
        }

        /// <summary>
        /// Fills the examination sheet and shows the title and date. 999 is the recurring "no
        /// value" marker and is rendered as "-" or "/" depending on the field.
        /// </summary>
        void ShowCheckRecordInfo(Model_cmd_peoplecheckid_suc mParam)
        {
            // Maps the flipper-lens result code to a symbol: 0 "/", 1 "+", 2 "-", 3 "±", anything
            // else an empty string. Each call is logged.
            string GetDifficultContent(uint value)
            {
                Logger.Log(string.Format("GetDifficultContent v:{0}", value));
                switch (value)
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

            mTitle.gameObject.SetActive(true);
            GameObjectTool.SetText(mTitle, UserManager.HospitalName + "视功能检查报告单");
            mCreatTimeTx.gameObject.SetActive(true);
            GameObjectTool.SetText(mCreatTimeTx, "检查日期:" + Tool.GetDateStr(mParam.createtime, "yyyy年MM月dd日"));

            // Every Text is looked up under the "info" child by a fixed name. The local variable
            // names do not always match the object names, so go by the path string when editing.
            var name = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_name"); //姓名
            var sex = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_sex"); //性别
            var birthday = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_birthday");
            var tx_nude_left = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_nude_left"); //裸眼 左眼
            var tx_nude_right = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_nude_right"); //裸眼 右眼
            var tx_cav_left = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_cav_left"); //矫正视力 左眼
            var tx_cav_right = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_cav_right"); //矫正视力 右眼
            var tx_Lds = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Lds");
            var tx_Ldc = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Ldc");
            var tx_Lquguang = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Lquguang"); //屈光度 左眼
            var tx_Rds = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Rds");
            var tx_Rdc = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Rdc");
            var tx_Rquguang = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Rquguang"); //屈光度 右眼
            var ts_GYLLLR = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_RSightParam");
            var tx_Rperiod = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Rperiod");
            var tx_Rdifficulty = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Rdifficulty");
            var ts_GYLLLL = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_LSightParam");
            var tx_Lperiod = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Lperiod");
            var tx_Ldifficulty = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Ldifficulty");
            var ts_GYLLSR = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_SSightParam");
            var tx_Speriod = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Speriod");
            var tx_Sdifficulty = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Sdifficulty");
            var tx_JJSTE = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_SuggestionAdjust"); //调节建议
            var ly_ZJHFLYZ = GameObjectTool.GetChildUIScript<Text>(mCheckInfo,"info/tx_RpassTime");
            var ly_ZJHFLZZ = GameObjectTool.GetChildUIScript<Text>(mCheckInfo,"info/tx_LpassTime");
            var ly_HFZJZYNL = GameObjectTool.GetChildUIScript<Text>(mCheckInfo,"info/tx_SpassTime");
            var ls_JXGXD = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Worth");
            var ls_JXGXDContent = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_SuggestionWorth");
            var ls_SSTS_X = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Levelpos");
            var ls_SSTS_Y = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Verticalpos");
            var ls_SSTSContent = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_SuggestionPos");
            var tx_RP_divide = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Divide"); //融合范围 融合散开
            var tx_RP_fucou = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Fucou"); //融合范围 融合集合
            var ls_HMJYContent = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_SuggestionBlend"); //融合建议
            var ls_LT = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Stere"); //立体值
            var ls_LTContent = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_SuggestionStere"); //立体建议
            var ls_GYZXJL_left = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Lnrapra");
            var ls_GYZXJL_right = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_Rnrapra");
            var ls_GYZXJLContent = GameObjectTool.GetChildUIScript<Text>(mCheckInfo, "info/tx_SuggestionPra");

            GameObjectTool.SetText(name, mParam.realname);
            GameObjectTool.SetText(sex, mParam.sex);
            GameObjectTool.SetText(birthday, Tool.GetAge(mParam.birthday).ToString());
            GameObjectTool.SetText(tx_nude_left, mParam.llefteye);
            GameObjectTool.SetText(tx_nude_right, mParam.lrighteye);
            GameObjectTool.SetText(tx_cav_left, mParam.jlefteye);
            GameObjectTool.SetText(tx_cav_right, mParam.jrighteye);
            GameObjectTool.SetText(tx_Lds, mParam.lds);
            GameObjectTool.SetText(tx_Ldc, mParam.ldc);
            GameObjectTool.SetText(tx_Lquguang, mParam.lquguang);
            GameObjectTool.SetText(tx_Rds, mParam.rds);
            GameObjectTool.SetText(tx_Rdc, mParam.rdc);
            GameObjectTool.SetText(tx_Rquguang, mParam.rquguang);

            // Index table for the sight-parameter codes. Code 3 shows "0.5(20/40)", and any code
            // at or above the table length (10) shows a parameter-error label instead of throwing.
            List<string> adjustVision = new List<string>() { "0.8", "0.7", "0.6(20/30)", "0.5(20/40)", "0.4(20/50)", "0.3", "0.25", "0.2", "0.15", "0.1" };
            if (mParam.exam_rightSightParam == 999) {
                GameObjectTool.SetText(ts_GYLLLR, "-");
				
            } else {
                // The 999 check comes first, so "no value" never reaches the range test.
                GameObjectTool.SetText(ts_GYLLLR, mParam.exam_rightSightParam >= adjustVision.Count ? "参数错误" : adjustVision[(int)mParam.exam_rightSightParam]);
            }
			
            if (mParam.exam_leftSightParam == 999) {
                GameObjectTool.SetText(ts_GYLLLL, "-");
            } else {
                GameObjectTool.SetText(ts_GYLLLL, mParam.exam_leftSightParam >= adjustVision.Count ? "参数错误" : adjustVision[(int)mParam.exam_leftSightParam]);
            }
            if (mParam.exam_eyesSightParam == 999) {
                GameObjectTool.SetText(ts_GYLLSR, "-");
            } else {
                GameObjectTool.SetText(ts_GYLLSR, mParam.exam_eyesSightParam >= adjustVision.Count ? "参数错误" : adjustVision[(int)mParam.exam_eyesSightParam]);
            }
            if (mParam.exam_rightperiod == 999) {
                GameObjectTool.SetText(tx_Rperiod, "-");
            } else {
                GameObjectTool.SetText(tx_Rperiod, mParam.exam_rightperiod + "cpm");
            }
            // A pass-time string of exactly "999/999" means no value and shows "/". Any other
            // string is shown unchanged.
            ly_ZJHFLYZ.text = mParam.rightEye == "999/999" ? "/" : mParam.rightEye;
            ly_ZJHFLZZ.text = mParam.leftEye == "999/999" ? "/" : mParam.leftEye;
            ly_HFZJZYNL.text = mParam.bothEyes == "999/999" ? "/" : mParam.bothEyes;

            if (mParam.exam_rightperiod == 999) {
                GameObjectTool.SetText(tx_Rperiod, "-");
            } else {
                GameObjectTool.SetText(tx_Rperiod, mParam.exam_rightperiod + "cpm");
            }

            // Each eye's difficult-lens code goes through GetDifficultContent.
            GameObjectTool.SetText(tx_Rdifficulty, GetDifficultContent(mParam.RightDifficultlens));
            if (mParam.exam_leftperiod == 999) {
                GameObjectTool.SetText(tx_Lperiod, "-");
            } else {
                GameObjectTool.SetText(tx_Lperiod, mParam.exam_leftperiod + "cpm");
            }
            GameObjectTool.SetText(tx_Ldifficulty, GetDifficultContent(mParam.LeftDifficultlens));
            if (mParam.exam_eyesperiod == 999) {
                GameObjectTool.SetText(tx_Speriod, "-");
            } else {
                GameObjectTool.SetText(tx_Speriod, mParam.exam_eyesperiod + "cpm");
            }
            GameObjectTool.SetText(tx_Sdifficulty, GetDifficultContent(mParam.EyesDifficultlens));
            // The explanatory note on positive and negative lens results is appended only when
            // exam_leftperiod is not 999. The three suggestion strings are always joined with line
            // breaks.
            if (mParam.exam_leftperiod == 999) {
                GameObjectTool.SetText(tx_JJSTE, mParam.checkradjuststr + "\n"+ mParam.checkladjuststr + "\n" + mParam.checkbadjuststr);
            } else {
                GameObjectTool.SetText(tx_JJSTE, mParam.checkradjuststr + "\n"+ mParam.checkladjuststr + "\n" + mParam.checkbadjuststr + "\n注：如果正镜通过异常，说明调节放松能力差，调节痉挛、调节紧张、假性近视可能;如果负镜通过异常，说明调节紧张能力差，调节不足、老花、眼疲劳、融像功能障碍可能。");
            }

            // Codes 3 to 6 all show the same label, so only codes 0 to 6 are valid. 999 shows "-".
            string[] tonghsi = new string[] { "2点", "3点", "4点", "5点", "5点", "5点", "5点" };
            GameObjectTool.SetText(ls_JXGXD, mParam.exam_tongshishi == 999 ? "-" : tonghsi[mParam.exam_tongshishi]);
            GameObjectTool.SetText(ls_JXGXDContent, mParam.checktssrestr);
            // Builds the divergence cell as blur/break/recovery. Example: fuzzy 8, break 12,
            // recovery 6 gives "-8Δ/-12Δ/-6Δ". The 1000 override only applies to the middle break
            // value.
            string doc_divide_content = (mParam.exam_rh_divide == 999 ? "-" : "-" + mParam.exam_rh_divide + "Δ");
            if (mParam.exam_rh_divide == 1000) {
                doc_divide_content = "<-47Δ";
            }
            // The fuzzy value is prepended and the recovery value appended, so each of the three
            // parts falls back to "-" on its own 999.
            doc_divide_content = (mParam.exam_rh_fuzzydivide == 999 ? "-" : "-" + mParam.exam_rh_fuzzydivide + "Δ" )+ "/" + doc_divide_content;
            doc_divide_content = doc_divide_content + "/" + (mParam.exam_rh_restoredivide == 999 ? "-" : "-" + mParam.exam_rh_restoredivide + "Δ");

            GameObjectTool.SetText(tx_RP_divide, doc_divide_content);

            // Same blur/break/recovery layout for convergence with plus signs. A break of 1000
            // becomes the above-range label.
            string doc_fucou_content = (mParam.exam_rh_fucou == 999 ? "-" : "+" + mParam.exam_rh_fucou + "Δ");
            if (mParam.exam_rh_fucou == 1000) {
                doc_fucou_content = ">47Δ";
            }

            doc_fucou_content = (mParam.exam_rh_fuzzyfucou == 999 ? "-" : "+" + mParam.exam_rh_fuzzyfucou + "Δ") + "/" + doc_fucou_content;
            doc_fucou_content = doc_fucou_content + "/" + (mParam.exam_rh_restorefucou == 999 ? "-" : "+" + mParam.exam_rh_restorefucou + "Δ");

            GameObjectTool.SetText(tx_RP_fucou, doc_fucou_content);
            GameObjectTool.SetText(ls_HMJYContent, mParam.checkfusionstr);
            // levelpos is a string. "999" or blank shows "-", and anything else must parse as a
            // float.
            if (mParam.levelpos == "999" || string.IsNullOrWhiteSpace(mParam.levelpos)) {
                GameObjectTool.SetText(ls_SSTS_X, "-");
            } else {
                // At magnitude 15 or more the abnormal-position suffix is added. The sign picks
                // the label: positive gives BI, zero or negative gives BO. So "-16" shows "BO(+)
                // 16Δ" with the suffix, and "4" shows "BI(-) 4Δ".
                if (Math.Abs(float.Parse(mParam.levelpos)) >= 15f) {
                    GameObjectTool.SetText(ls_SSTS_X, float.Parse(mParam.levelpos) > 0 ? "BI(-) " + Math.Abs(float.Parse(mParam.levelpos)).ToString() + "Δ(眼位异常)" : "BO(+) " + Math.Abs(float.Parse(mParam.levelpos)).ToString() + "Δ(眼位异常)");    
                } else {
                    GameObjectTool.SetText(ls_SSTS_X, float.Parse(mParam.levelpos) > 0 ? "BI(-) " + Math.Abs(float.Parse(mParam.levelpos)).ToString() + "Δ" : "BO(+) " + Math.Abs(float.Parse(mParam.levelpos)).ToString() + "Δ");
                }
                
            }
            Logger.Log("mParam.verticalpos:" + mParam.verticalpos);
            // Vertical position follows the same rules as the horizontal one. Positive values are
            // labelled L/R, and zero or negative values R/L.
            if (mParam.verticalpos == "999" ||  string.IsNullOrWhiteSpace(mParam.verticalpos)) {
                GameObjectTool.SetText(ls_SSTS_Y, "-");
            } else {
                if (Math.Abs(float.Parse(mParam.verticalpos)) >= 15f) {
                    GameObjectTool.SetText(ls_SSTS_Y,  float.Parse(mParam.verticalpos) > 0  ? "L/R " + Math.Abs(float.Parse(mParam.verticalpos)).ToString() + "Δ(眼位异常)" : "R/L " + Math.Abs(float.Parse(mParam.verticalpos)).ToString() + "Δ(眼位异常)");
                } else {
                    GameObjectTool.SetText(ls_SSTS_Y, float.Parse(mParam.verticalpos) > 0 ? "L/R " + Math.Abs(float.Parse(mParam.verticalpos)).ToString() + "Δ" : "R/L " + Math.Abs(float.Parse(mParam.verticalpos)).ToString() + "Δ");
                }
                
            }

            GameObjectTool.SetText(ls_SSTSContent, mParam.checkeyeposlstr + "\n"+ mParam.checkeyeposvstr);


            // Stereo is shown with a seconds mark, and 999 shows "-".
            GameObjectTool.SetText(ls_LT, mParam.exam_stere == 999 ? "-" : mParam.exam_stere + "\"");
            GameObjectTool.SetText(ls_LTContent, mParam.checksterestr);

            // Both amplitude values are formatted by SubGameConfig, with false passed as the
            // second argument.
            GameObjectTool.SetText(ls_GYZXJL_left, SubGameConfig.GetNRAContent(mParam.exam_nra,false));
            GameObjectTool.SetText(ls_GYZXJL_right, SubGameConfig.GetPRAContent(mParam.exam_pra,false));
            GameObjectTool.SetText(ls_GYZXJLContent, mParam.checknrastr + "\n" + mParam.checkprastr);
            mCheckInfo.SetActive(true);
        }
		

        /// <summary>
        /// Capture sequence for the examination report. It captures the sheet and, when isInset is
        /// true and any chart list has data, draws the charts and captures a second image into the
        /// same path list. It then prints all captured paths or shows the saved tip.
        /// </summary>
        IEnumerator SaveCheckRecordInfo(bool isPrint, GameObject content, bool isInset, Model_cmd_peoplecheckid_suc mParam, List<Model_cmd_peopleadjustlist_sucItem> adjustData, List<Model_cmd_peopleronghelist_sucItem> rongheData, List<Model_cmd_peoplelitishilist_sucItem> litiData)
        {
            // The sheet is filled inside the coroutine so that the following yield gives UI layout
            // one frame before the pixels are read.
            ShowCheckRecordInfo(mParam);
            yield return null;

            // First image: the filled examination sheet.
            SaveImage();
            // The short waits separate the capture from the stamp and from printing. LastPrintTime
            // is taken after the first image only.
            yield return new WaitForSeconds(0.2f);
            LastPrintTime = DateTime.Now.Ticks / 10000L;
            // The chart page is optional. With isInset false, only one image is produced.
            if (isInset)
            {
                // Lists are stored in fields because PrintCheckRecordChart reads mAdjustData,
                // mRongheData and mLitiData rather than parameters. It calls ClearPrefab but not
                // InitPrintFilePaths, so the first image's path is kept for printing.
                if (adjustData.Count > 0 || rongheData.Count > 0 || litiData.Count > 0)
                {
                    mAdjustData = adjustData;
                    mRongheData = rongheData;
                    mLitiData = litiData;

                    //检查
                    PrintCheckRecordChart(isPrint);
                    
                    //保存图片
                    yield return new WaitForSeconds(1.5f);
                    // Second image: the stacked charts, taken after a longer wait so the charts
                    // can finish drawing.
                    SaveImage();
		
                }
            }
					
            // Printing sends every path captured in this job. Otherwise the user is only told the
            // report was saved.
            if (isPrint)
            {
                // A further pause before PrintReport checks that each captured file exists.
                yield return new WaitForSeconds(0.3f);
                PrintReport();
            }
            else
            {
                CommonTools.OneBtnTip("报告保存成功，请去SQ相册中查看！！");
            }
        }

        /// <summary>
        /// Capture sequence for the manually entered report. It fills every field of
        /// mCheckSelfInfo, waits a frame, captures one image, then prints or shows the saved tip,
        /// with the same timing as CommonSavePrintEnum.
        /// </summary>
        IEnumerator SaveCheckSelfRecordInfo(bool isPrint, Model_cmd_manualentryt_idsuc mParam)
        {
            // The title and date are re-shown here because ClearPrefab hid them.
            mTitle.gameObject.SetActive(true);
            GameObjectTool.SetText(mTitle, UserManager.HospitalName + "视功能检查报告单");
            mCreatTimeTx.gameObject.SetActive(true);
            GameObjectTool.SetText(mCreatTimeTx, "检查日期:" + Tool.GetDateStr(mParam.createtime, "yyyy年MM月dd日"));
            // Fields are looked up by direct child name under mCheckSelfInfo, without the "info/"
            // prefix used by the device sheet.
            Text tx_mDataName = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_name");
            Text tx_mDataSex = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_sex");
            Text tx_mDataBirthday = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_birthday");
            Text tx_mDataPhone = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_phone");
            Text tx_mDataNudeLeft = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_nude_left");
            Text tx_mDataNudeRight = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_nude_right");
            Text tx_mDataCavLeft = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_cav_left");
            Text tx_mDataCavRight = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_cav_right");
            Text tx_mDataRds = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_Rds");
            Text tx_mDataRdc = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_Rdc");
            Text tx_mDataRquguang = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_Rquguang");
            Text tx_mDataLds = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_Lds");
            Text tx_mDataLdc = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_Ldc");
            Text tx_mDataLquguang = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_Lquguang");
            Text tx_JMYGF_DSC = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_JMYGF_DSC");
            Text tx_JMYGF_DCC = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_JMYGF_DCC");
            Text tx_JMYGF_NSC = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_JMYGF_NSC");
            Text tx_JMYGF_NCC = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_JMYGF_NCC");
            Text tx_ZGSY_DACT = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_ZGSY_DACT");
            Text tx_ZGSY_DUCT = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_ZGSY_DUCT");
            Text tx_ZGSY_NACT = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_ZGSY_NACT");
            Text tx_ZGSY_NUCT = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_ZGSY_NUCT");
            Text tx_YJSPYXS_PACT = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_YJSPYXS_PACT");
            Text tx_YJSPYXS_vonGraefe = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_YJSPYXS_vonGraefe");
            Text tx_JJSPYXS_PACT = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_JJSPYXS_PACT");
            Text tx_JJSPYXS_vonGraefe = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_JJSPYXS_vonGraefe");
            Text tx_ACA = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_ACA");
            Text tx_Z100D = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_Z100D");
            Text tx_F100D = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_F100D");
            Text tx_BBC = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_BBC");
            Text tx_NPA = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_NPA");
            Text tx_PRA = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_PRA");
            Text tx_AMP_OD = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_AMP_OD");
            Text tx_AMP_OS = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_AMP_OS");
            Text tx_AMP_OU = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_AMP_OU");
            Text tx_TJLMD_OD = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_TJLMD_OD");
            Text tx_TJLMD_OS = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_TJLMD_OS");
            Text tx_TJLMD_OU = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_TJLMD_OU");
            Text tx_NPC = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_NPC");
            Text tx_YJRXFW_BL_1 = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_YJRXFW_BL_1");
            Text tx_YJRXFW_BL_2 = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_YJRXFW_BL_2");
            Text tx_YJRXFW_BL_3 = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_YJRXFW_BL_3");
            Text tx_YJRXFW_BO_1 = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_YJRXFW_BO_1");
            Text tx_YJRXFW_BO_2 = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_YJRXFW_BO_2");
            Text tx_YJRXFW_BO_3 = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_YJRXFW_BO_3");
            Text tx_JJRXFW_BL_1 = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_JJRXFW_BL_1");
            Text tx_JJRXFW_BL_2 = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_JJRXFW_BL_2");
            Text tx_JJRXFW_BL_3 = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_JJRXFW_BL_3");
            Text tx_JJRXFW_BO_1 = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_JJRXFW_BO_1");
            Text tx_JJRXFW_BO_2 = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_JJRXFW_BO_2");
            Text tx_JJRXFW_BO_3 = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_JJRXFW_BO_3");
            Text tx_WORTH_33CM = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_WORTH_33CM");
            Text tx_WORTH_1M = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_WORTH_1M");
            Text tx_WORTH_2M = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_WORTH_2M");
            Text tx_WORTH_3M = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_WORTH_3M");
            Text tx_WORTH_4M = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_WORTH_4M");
            Text tx_WORTH_5M = GameObjectTool.GetChildUIScript<Text>(mCheckSelfInfo, "tx_WORTH_5M");


            GameObjectTool.SetText(tx_mDataName, mParam.realname);
            GameObjectTool.SetText(tx_mDataSex, mParam.sex);
            GameObjectTool.SetText(tx_mDataBirthday, Tool.GetDateStr(mParam.birthday, "yyyy年MM月dd日"));
            GameObjectTool.SetText(tx_mDataPhone, mParam.telphone);
            GameObjectTool.SetText(tx_mDataNudeLeft, mParam.llefteye);
            GameObjectTool.SetText(tx_mDataNudeRight, mParam.lrighteye);
            GameObjectTool.SetText(tx_mDataCavLeft, mParam.jlefteye);
            GameObjectTool.SetText(tx_mDataCavRight, mParam.jrighteye);
            GameObjectTool.SetText(tx_mDataLds, mParam.lds);
            GameObjectTool.SetText(tx_mDataLdc, mParam.ldc);
            GameObjectTool.SetText(tx_mDataLquguang, mParam.lquguang);
            GameObjectTool.SetText(tx_mDataRds, mParam.rds);
            GameObjectTool.SetText(tx_mDataRdc, mParam.rdc);
            GameObjectTool.SetText(tx_mDataRquguang, mParam.rquguang);
            
            // Most measurements arrive as one ';'-separated string per test. The number of Text
            // targets sets how many parts are required; for example, the cover test needs at least
            // four, or all four cells are cleared.
            SetContentToText(mParam.hirschbengarg,new Text[]{tx_JMYGF_DSC,tx_JMYGF_DCC,tx_JMYGF_NSC,tx_JMYGF_NCC});
            SetContentToText(mParam.covertestarg, new Text[]{tx_ZGSY_DACT,tx_ZGSY_DUCT,tx_ZGSY_NACT,tx_ZGSY_NUCT});
            SetContentToText(mParam.dlparg, new Text[]{tx_YJSPYXS_PACT,tx_YJSPYXS_vonGraefe});
            SetContentToText(mParam.nlparg, new Text[]{tx_JJSPYXS_PACT,tx_JJSPYXS_vonGraefe});
            // The first three parts of acaarg fill the ratio cell and the plus and minus
            // one-dioptre cells, in that order.
            SetContentToText(mParam.acaarg, new Text[]{tx_ACA,tx_Z100D,tx_F100D});
            GameObjectTool.SetText(tx_BBC, mParam.bccarg);
            SetContentToText(mParam.nrapraarg, new Text[]{tx_NPA,tx_PRA});
            SetContentToText(mParam.amparg, new Text[]{tx_AMP_OD,tx_AMP_OS,tx_AMP_OU});
            SetContentToText(mParam.senadjustmentarg, new Text[]{tx_TJLMD_OD,tx_TJLMD_OS,tx_TJLMD_OU});
            GameObjectTool.SetText(tx_NPC, mParam.npcarg);
            SetContentToText(mParam.rifrarg, new Text[]{tx_YJRXFW_BL_1,tx_YJRXFW_BL_2,tx_YJRXFW_BL_3,tx_YJRXFW_BO_1,tx_YJRXFW_BO_2,tx_YJRXFW_BO_3});
            SetContentToText(mParam.crfrarg, new Text[]{tx_JJRXFW_BL_1,tx_JJRXFW_BL_2,tx_JJRXFW_BL_3,tx_JJRXFW_BO_1,tx_JJRXFW_BO_2,tx_JJRXFW_BO_3});
            SetContentToText(mParam.worth4arg, new Text[]{tx_WORTH_33CM,tx_WORTH_1M,tx_WORTH_2M,tx_WORTH_3M,tx_WORTH_4M,tx_WORTH_5M});


            // The sheet is activated after filling, and the following frame wait lets it render
            // before capture.
            GameObjectTool.SetActiveSelf(mCheckSelfInfo.gameObject, true);

            yield return null;

            SaveImage();
            yield return new WaitForSeconds(0.2f);
            LastPrintTime = DateTime.Now.Ticks / 10000L;
            if (isPrint)
            {
                yield return new WaitForSeconds(0.3f);
                PrintReport();
            }
            else
            {
                CommonTools.OneBtnTip("报告保存成功，请去SQ相册中查看！！");
            }
        }
        /// <summary>
        /// Entry point for the manually entered report: resets the path list and the canvas, then
        /// runs the capture coroutine.
        /// </summary>
        public void PrintCheckSelfRecordInfo(bool isPrint, Model_cmd_manualentryt_idsuc mParam)
        {
            InitPrintFilePaths();
            ClearPrefab();
            StartCoroutine(SaveCheckSelfRecordInfo(isPrint, mParam));
        }

        #region 图表
        /// <summary>
        /// Render target holding the report canvas. SaveImage reads its full size into the PNG, so
        /// its dimensions set the output image size.
        /// </summary>
        [Header("渲染的检测报告")] public RenderTexture render;
        /// <summary>
        /// Panels stacked on one page by PrintCheckRecordChart. RefreshAdjust, RefreshMixEye and
        /// Refresh3DEye read each one's activeSelf to choose the legend offset.
        /// </summary>
        GameObject mAdjustPanl;
        GameObject mRonghePanl;
        GameObject m3DEyePanl;

        /// <summary>
        /// Charts inside the stacked panels. PrintCheckRecordChart gives them the *New index
        /// functions.
        /// </summary>
        LineChart mAdjustLine;
        LineChart mRongheLine;
        LineChart m3DEyeLine;

        /// <summary>
        /// Standalone chart panels for single-chart prints, which use the index functions without
        /// the New suffix.
        /// </summary>
        GameObject mAdjustChart;
        GameObject mRongheChart;
        GameObject m3DEyeChart;

        LineChart mAdjustChartLine;
        LineChart mRongheChartLine;
        LineChart m3DEyeChartLine;

        /// <summary>
        /// Last data handed to a chart print. PrintCheckRecordChart reads these fields, so they
        /// must be assigned before it is called.
        /// </summary>
        private List<Model_cmd_peopleadjustlist_sucItem> mAdjustData;
        private List<Model_cmd_peopleronghelist_sucItem> mRongheData;
        private List<Model_cmd_peoplelitishilist_sucItem> mLitiData;

        /// <summary>
        /// Lays out up to three charts on one page, in the order accommodation, fusion, stereo.
        /// Each one present takes the next free slot from top to bottom. Panels with no data stay
        /// hidden by ClearPrefab. The isPrint argument is not read here.
        /// </summary>
        public void PrintCheckRecordChart(bool isPrint)
        {
            // Hides the examination sheet and title so the second capture contains only the
            // charts.
            ClearPrefab();
            // Each chart receives its value-to-index callback before data is added.
            mAdjustLine.GetIndexAction = GetIndexByVisionNew;
            mRongheLine.GetIndexAction = GetIndexByBlendNew;
            m3DEyeLine.GetIndexAction = GetIndexByStereNew;

            // Three vertical slots, 1006 units apart: top, middle and bottom.
            Vector3[] pos =
            {
                new Vector3(0, 1006, 0),
                new Vector3(0, 0, 0),
                new Vector3(0, -1006, 0)
            };


            // The accommodation panel keeps its scene position, so it is always in the top slot
            // when shown.
            if (mAdjustData.Count > 0) {
                mAdjustPanl.SetActive(true);
                RefreshAdjust(mAdjustData, mAdjustLine);
            }
			
            if (mRongheData.Count > 0)
            {
                mRonghePanl.SetActive(true);
                RefreshMixEye(mRongheData, mRongheLine);

                // Fusion moves up to the top slot when accommodation is absent, and takes the
                // middle slot otherwise.
                mRonghePanl.transform.localPosition = mAdjustPanl.activeSelf ? pos[1] : pos[0];
            }
		
            if (mLitiData.Count > 0)
            {
                m3DEyePanl.SetActive(true);
                Refresh3DEye(mLitiData, m3DEyeLine);
                //位置设置
                if (!mRonghePanl.activeSelf && !mAdjustPanl.activeSelf)
                {
                    // Stereo takes the first free slot: top if it is alone, bottom if both others
                    // are shown, middle if exactly one is.
                    m3DEyePanl.transform.localPosition = pos[0];
                }
                else if (mRonghePanl.activeSelf && mAdjustPanl.activeSelf)
                {
                    m3DEyePanl.transform.localPosition = pos[2];
                }
                else
                {
                    m3DEyePanl.transform.localPosition = pos[1];
                }
            }
        }
		

        /// <summary>
        /// Shared capture tail for the training report and single-chart prints. It waits one frame
        /// for layout, captures one image, waits 0.2 s, stamps LastPrintTime, then after 0.3 s
        /// prints, or shows the saved tip.
        /// </summary>
        IEnumerator CommonSavePrintEnum(bool isPrint)
        {
            // Without this frame wait, the capture could read the canvas before the newly filled
            // UI has been drawn.
            yield return null;
			
            SaveImage();
            yield return new WaitForSeconds(0.2f);
            LastPrintTime = DateTime.Now.Ticks / 10000L;
            if (isPrint)
            {
                yield return new WaitForSeconds(0.3f);
                PrintReport();
            }
            else
            {
                CommonTools.OneBtnTip("报告保存成功，请去SQ相册中查看！！");
            }
        }

        /// <summary>
        /// Single accommodation chart: uses GetIndexByVision, draws into mAdjustChartLine and
        /// captures one image.
        /// </summary>
        public void PrintAdjustCheckChart(bool isPrint, List<Model_cmd_peopleadjustlist_sucItem> adjustData)
        {
            InitPrintFilePaths();
            ClearPrefab();
            // The callback must be set before RefreshAdjust adds data to the chart.
            mAdjustChartLine.GetIndexAction = GetIndexByVision;
            mAdjustChart.SetActive(true);
            mAdjustData = adjustData;
            RefreshAdjust(mAdjustData, mAdjustChartLine);
			
            StartCoroutine(CommonSavePrintEnum(isPrint));
        }

        /// <summary>
        /// Single fusion chart using GetIndexByBlend, with convergence and divergence as two
        /// series.
        /// </summary>
        public void PrintRongheCheckChart(bool isPrint, List<Model_cmd_peopleronghelist_sucItem> rongheData)
        {
            InitPrintFilePaths();
            ClearPrefab();
            mRongheChartLine.GetIndexAction = GetIndexByBlend;
            mRongheChart.SetActive(true);
            mRongheData = rongheData;
            RefreshMixEye(mRongheData, mRongheChartLine);
			
            StartCoroutine(CommonSavePrintEnum(isPrint));
        }

        /// <summary>
        /// Single stereo chart using GetIndexByStere.
        /// </summary>
        public void PrintLitiCheckChart(bool isPrint, List<Model_cmd_peoplelitishilist_sucItem> litiData)
        {
            InitPrintFilePaths();
            ClearPrefab();
            m3DEyeChartLine.GetIndexAction = GetIndexByStere;
            m3DEyeChart.SetActive(true);
            mLitiData = litiData;
            Refresh3DEye(mLitiData, m3DEyeChartLine);
			
            StartCoroutine(CommonSavePrintEnum(isPrint));
        }

        /// <summary>
        /// Linear value-to-index map for the standalone accommodation chart, four units per step
        /// and clamped to 0 to 9. For example, 20 gives 5, 40 gives 9 and -3 gives 0.
        /// </summary>
        float GetIndexByVision(float vision)
        {
            if (vision > 36f)
            {
                return 9f;
            }
            if (vision < 0f)
            {
                return 0f;
            }
            return vision / 4f;
        }

        /// <summary>
        /// Same idea for the stacked chart, with twelve units per step and clamped to 0 to 4. For
        /// example, 30 gives 2.5 and 60 gives 4.
        /// </summary>
        float GetIndexByVisionNew(float vision)
        {
            if (vision > 48f)
            {
                return 4f;
            }
            if (vision < 0f)
            {
                return 0f;
            }
            return vision / 12f;
        }

        /// <summary>
        /// Uses the magnitude only, so negative divergence values and positive convergence values
        /// share a scale. Three units per step, capped at 15. For example, -30 gives 10 and 50
        /// gives 15.
        /// </summary>
        float GetIndexByBlend(float blend)
        {
            float absBlend = Mathf.Abs(blend);
            // absBlend is never negative, so only NaN can fall through both tests to the final
            // return 0.
            if (absBlend >= 0f && absBlend <= 45f)
            {
                return absBlend / 3f;
            }
            if (absBlend > 45f)
            {
                return 15f;
            }
            return 0f;
        }

        /// <summary>
        /// Stacked-chart version: nine units per step, capped at 6. For example, 27 gives 3 and 60
        /// gives 6.
        /// </summary>
        float GetIndexByBlendNew(float blend)
        {
            float absBlend = Mathf.Abs(blend);
            if (absBlend >= 0f && absBlend <= 54f)
            {
                return absBlend / 9f;
            }
            if (absBlend > 54f)
            {
                return 6f;
            }
            return 0f;
        }

        /// <summary>
        /// Piecewise-linear map where larger stereo values give smaller indexes. It is continuous
        /// at each breakpoint: 1200 gives 1, 800 gives 2, 400 gives 3, 200 gives 4, 100 gives 5, 60
        /// gives 6, 40 gives 7, 20 gives 8, and 0 or below gives 9. For example, 300 gives 4 -
        /// 100/200 = 3.5, and 50 gives 7 - 10/20 = 6.5.
        /// </summary>
        float GetIndexByStere(float stere)
        {
            if (stere >= 1200f)
            {
                return 1f;
            }
            if (stere >= 800f)
            {
                return 2f - (stere - 800f) / 400f;
            }
            if (stere >= 400f)
            {
                return 3f - (stere - 400f) / 400f;
            }
            if (stere >= 200f)
            {
                return 4f - (stere - 200f) / 200f;
            }
            if (stere >= 100f)
            {
                return 5f - (stere - 100f) / 100f;
            }
            if (stere >= 60f)
            {
                return 6f - (stere - 60f) / 40f;
            }
            if (stere >= 40f)
            {
                return 7f - (stere - 40f) / 20f;
            }
            if (stere >= 20f)
            {
                return 8f - (stere - 20f) / 20f;
            }
            if (stere > 0f)
            {
                return 9f - stere / 20f;
            }
            return 9f;
        }

        /// <summary>
        /// Coarser variant for the stacked chart: 1200 gives 1, 800 gives 2, 400 gives 3, 100 gives
        /// 4, 60 gives 5, 20 gives 6, and 0 or below gives 7. For example, 250 gives 4 - 150/300 =
        /// 3.5. Each segment meets the next one at its breakpoint.
        /// </summary>
        float GetIndexByStereNew(float stere)
        {
            if (stere >= 1200f)
            {
                return 1f;
            }
            if (stere >= 800f)
            {
                return 2f - (stere - 800f) / 400f;
            }
            if (stere >= 400f)
            {
                return 3f - (stere - 400f) / 400f;
            }
            if (stere >= 100f)
            {
                return 4f - (stere - 100f) / 300f;
            }
            if (stere >= 60f)
            {
                return 5f - (stere - 60f) / 40f;
            }
            if (stere >= 20f)
            {
                return 6f - (stere - 20f) / 40f;
            }
            if (stere > 0f)
            {
                return 7f - stere / 20f;
            }
            return 7f;
        }

        /// <summary>
        /// Rebuilds one accommodation line chart from scratch: clears the axis and data, adds one
        /// smooth series named after the first record's eye side, and plots exam_period over record
        /// time. With no data, the chart's parent object is hidden instead.
        /// </summary>
        void RefreshAdjust(List<Model_cmd_peopleadjustlist_sucItem> mAdjustData, LineChart mAdjustLine)
        {
            if (mAdjustData != null && mAdjustData.Count > 0)
            {
                mAdjustLine.xAxes[0].ClearData();
                mAdjustLine.xAxes[0].splitNumber = 10;
                // Old series are removed before AddSerie, so repeated prints do not stack extra
                // lines.
                mAdjustLine.RemoveData();
                mAdjustLine.AddSerie(SerieType.Line, null, true, false);
                Model_cmd_peopleadjustlist_sucItem first = mAdjustData[0];
                // Only the first record's eye side names the series, even if later records differ.
                mAdjustLine.series.GetSerie(0).name = GetYBContent((int)first.eyeside);
                mAdjustLine.series.GetSerie(0).lineType = LineType.Smooth;
                mAdjustLine.legend.show = true;
                mAdjustLine.legend.location = Location.defaultBottom;
                // The legend offset follows mAdjustPanl's state for either chart passed in: -120
                // when that stacked panel is active, otherwise -250.
                mAdjustLine.legend.location.bottom = mAdjustPanl.activeSelf ? -120 : -250;
                // A single record is added twice, giving two identical points so a line can still
                // be drawn.
                if (mAdjustData.Count == 1)
                {
                    for (int i = 0; i <= 1; i++)
                    {
                        mAdjustLine.AddXAxisData(Tool.GetDateStr(mAdjustData[0].createtime, "yyyy/MM/dd\nHH:mm:ss"), 0);
                        mAdjustLine.AddData(0, mAdjustData[0].exam_period, null);
                    }
                    return;
                }
                for (int i = 0; i < mAdjustData.Count; i++)
                {
                    mAdjustLine.AddXAxisData(Tool.GetDateStr(mAdjustData[i].createtime, "yyyy/MM/dd\nHH:mm:ss"), 0);
                    mAdjustLine.AddData(0, mAdjustData[i].exam_period, null);
                }
                return;
            }
            // The parent of the chart is hidden, which for these charts is the panel found in
            // InitUI.
            mAdjustLine.transform.parent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Rebuilds a fusion chart with two series: series 0 is convergence (exam_rh_fucou) and
        /// series 1 is divergence (exam_rh_divide). It uses the same single-record duplication and
        /// empty-data hiding as RefreshAdjust.
        /// </summary>
        void RefreshMixEye(List<Model_cmd_peopleronghelist_sucItem> mRongheData, LineChart mRongheLine)
        {
            if (mRongheData != null && mRongheData.Count > 0)
            {
                mRongheLine.xAxes[0].ClearData();
                mRongheLine.xAxes[0].splitNumber = 10;
                mRongheLine.RemoveData();
                mRongheLine.AddSerie(SerieType.Line, null, true, false);
                mRongheLine.AddSerie(SerieType.Line, null, true, false);
                mRongheLine.series.GetSerie(0).name = "集合";
                mRongheLine.series.GetSerie(0).lineType = LineType.Smooth;
                mRongheLine.series.GetSerie(1).name = "散开";
                mRongheLine.series.GetSerie(1).lineType = LineType.SmoothDash;
                mRongheLine.legend.show = true;
                mRongheLine.legend.location = Location.defaultBottom;
                // The legend offset reads mRonghePanl for both the stacked and the standalone
                // fusion chart.
                mRongheLine.legend.location.bottom = mRonghePanl.activeSelf ? -120 : -250;
                if (mRongheData.Count == 1)
                {
                    for (int i = 0; i <= 1; i++)
                    {
                        mRongheLine.AddXAxisData(Tool.GetDateStr(mRongheData[0].createtime, "yyyy/MM/dd\nHH:mm:ss"), 0);
                        // 999 is plotted as 0, so missing results appear as a dip to the axis.
                        mRongheLine.AddData(0, mRongheData[0].exam_rh_fucou == 999 ? 0 : mRongheData[0].exam_rh_fucou, null);
                        // Divergence is negated so it plots below zero. For example, 12 becomes
                        // -12, and 999 becomes 0.
                        mRongheLine.AddData(1, mRongheData[0].exam_rh_divide == 999 ? 0 : mRongheData[0].exam_rh_divide * -1, null);
                    }
                    return;
                }
                for (int i = 0; i < mRongheData.Count; i++)
                {
                    mRongheLine.AddXAxisData(Tool.GetDateStr(mRongheData[i].createtime, "yyyy/MM/dd\nHH:mm:ss"), 0);
                    mRongheLine.AddData(0, mRongheData[i].exam_rh_fucou == 999 ? 0 : mRongheData[i].exam_rh_fucou, null);
                    mRongheLine.AddData(1, mRongheData[i].exam_rh_divide == 999 ? 0 : mRongheData[i].exam_rh_divide * -1, null);
                }
                return;
            }
            mRongheLine.transform.parent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Rebuilds the stereo chart with one smooth series, using the same single-record
        /// duplication and empty-data hiding as the other refresh methods.
        /// </summary>
        void Refresh3DEye(List<Model_cmd_peoplelitishilist_sucItem> mLitiData, LineChart m3DEyeLine)
        {
            Debug.Log("init");
            if (mLitiData != null && mLitiData.Count > 0)
            {
                m3DEyeLine.xAxes[0].ClearData();
                m3DEyeLine.xAxes[0].splitNumber = 10;
                m3DEyeLine.RemoveData();
                m3DEyeLine.AddSerie(SerieType.Line, null, true, false);
                m3DEyeLine.series.GetSerie(0).name = "立体视";
                m3DEyeLine.series.GetSerie(0).lineType = LineType.Smooth;
                m3DEyeLine.legend.show = true;
                m3DEyeLine.legend.location = Location.defaultBottom;
                m3DEyeLine.legend.location.bottom = m3DEyePanl.activeSelf ? -120 : -250;
                if (mLitiData.Count == 1)
                {
                    for (int i = 0; i <= 1; i++)
                    {
                        m3DEyeLine.AddXAxisData(Tool.GetDateStr(mLitiData[0].createtime, "yyyy/MM/dd\nHH:mm:ss"), 0);
                        // 999 is plotted as 1200, which both stereo index functions map to index
                        // 1.
                        m3DEyeLine.AddData(0, mLitiData[0].exam_stere == 999 ? 1200 : mLitiData[0].exam_stere, null);
                    }
                    return;
                }
                for (int i = 0; i < mLitiData.Count; i++)
                {
                    m3DEyeLine.AddXAxisData(Tool.GetDateStr(mLitiData[i].createtime, "yyyy/MM/dd\nHH:mm:ss"), 0);
                    m3DEyeLine.AddData(0, mLitiData[i].exam_stere == 999 ? 1200 : mLitiData[i].exam_stere, null);
                }
                return;
            }
            m3DEyeLine.transform.parent.gameObject.SetActive(false);
        }

        //截取并保存
        void SaveImage()
        {
            // Writes the current contents of render to a timestamped PNG in fileName and records
            // the path for PrintReport. Any exception is caught and its stack trace logged, so a
            // failed capture never stops the calling coroutine.
            try
            {
                // On Android the folder is replaced on every call, overriding what InitUI set.
                if (Application.platform == RuntimePlatform.Android)
                {
                    fileName = "/storage/emulated/0/DCIM/SQ/";
                }

                // The folder is created on first use.
                if (!Directory.Exists(fileName))
                {
                    Directory.CreateDirectory(fileName);
                }
                // The name comes from GameTool.GetCurTime, so two captures that get the same value
                // from it would share one path.
                String FileName = fileName + GameTool.GetCurTime() + ".png";
                // The path is recorded before the file is written. If writing fails, the entry
                // stays in the list, and PrintReport's existence check skips it.
                AddPrintFilePaths(FileName);
                Debug.Log("保存路径===============》" + FileName);
                // ReadPixels copies from the active render texture, so render must be made active
                // first.
                RenderTexture.active = render;
                // The texture matches the render size, so the whole canvas is copied with no
                // scaling.
                Texture2D resTex = new Texture2D(RenderTexture.active.width, RenderTexture.active.height, TextureFormat.ARGB32, true);
                resTex.ReadPixels(new Rect(0, 0, RenderTexture.active.width, RenderTexture.active.height), 0, 0);
                resTex.Apply();
                byte[] byt = resTex.EncodeToPNG();
                File.WriteAllBytes(FileName, byt);
                Debug.Log(string.Format("截取报告单: {0}", FileName));
                // After writing on Android, a Java helper is initialised with the current activity
                // and asked to scan the new file. Any Java failure is logged on its own and does
                // not affect the saved image.
                if (Application.platform == RuntimePlatform.Android)
                {
                    try
                    {
                        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                        AndroidJavaObject utool = new AndroidJavaClass("com.unity.Tools.UTool").CallStatic<AndroidJavaObject>("instance");
                        utool.Call("Init", jo);
                        // The storage root prefix is stripped before the path is passed to
                        // scanFile.
                        FileName = FileName.Replace("/storage/emulated/0", "");
                        Debug.Log("FileName after replace:::" + FileName);
                        utool.Call("scanFile", FileName);
					
                    }
                    catch (Exception e)
                    {
                        Debug.Log("StackTrace::" + e.StackTrace);
                        Debug.Log("Message:::::" + e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.StackTrace);
            }

        }


        /// <summary>
        /// Sends every captured path of the current job to a Java PDF printer class. It only does
        /// anything on Android; on other platforms it just logs.
        /// </summary>
        void PrintReport()
        {
            Logger.Log("开始打印报告！！！！！！！！！！！");

            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                    using (AndroidJavaObject pdfPrinter =
                           new AndroidJavaObject("com.unity3d.player.printer.PDFPrinter"))
                    {
                        // 准备文件列表（ArrayList<String>）    

                        AndroidJavaObject arrayList = new AndroidJavaObject("java.util.ArrayList");
                        // Paths are sent in capture order, so an examination report prints the
                        // sheet before the charts.
                        foreach (var p in printFilePaths)
                        {
                            // Files that were not written are logged and left out rather than
                            // sent.
                            if (File.Exists(p))
                            {
                                arrayList.Call<bool>("add", p);
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("文件不存在：" + p);
                            }
                        }

                        // 调用打印方法
                        pdfPrinter.Call("generateAndPrintPDF", activity, arrayList);
                    }
                }
            }
        }

        /// <summary>
        /// Splits content on ';' and writes the parts to the texts in order. Extra parts are
        /// ignored. If there are fewer parts than texts, every text is cleared and an error is
        /// logged.
        /// Null or blank content clears every text.
        /// </summary>
        internal static void SetContentToText(string content, Text[] args)
        {
            // Blank content clears every target so stale text from an earlier report does not
            // remain.
            if (string.IsNullOrWhiteSpace(content))
            {   
                foreach (var text in args)
                {
                    GameObjectTool.SetText(text, "");
                }
                return;
            }

            string[] arr = content.Split(';');

            // Example: "a;b;c" with two texts writes "a" and "b". "1;2" with four texts clears all
            // four and logs an error.
            if (arr.Length >=  args.Length)
            {
                for (int i = 0, len = args.Length; i < len; i++)
                {
                    GameObjectTool.SetText(args[i], arr[i]);
                }
            }
            else
            {
                foreach (var text in args)
                {
                    GameObjectTool.SetText(text, "");
                }
                Logger.LogError(
                    string.Format("SetContentToText Error.arr.Length <args.Length,args.Length:{0},content:{1}",
                        args.Length, content));
            }
        }
        /// <summary>
        /// Output folder for SaveImage, including the trailing slash, since file names are appended
        /// directly. Set in InitUI and replaced on Android.
        /// </summary>
        [HideInInspector]
        public String fileName;
        /// <summary>
        /// Images captured in the current job. InitPrintFilePaths empties it at the start of each
        /// entry point, and PrintReport reads it.
        /// </summary>
        [HideInInspector]
        public List<string> printFilePaths;
        #endregion
        #endregion

        #region 添加调节
        /// <summary>
        /// Maps the eye-side code to a series name: 0 left, 1 right, 2 both, and any other value an
        /// empty name.
        /// </summary>
        string GetYBContent(int eyeside)
        {
            string eyestate = "";
            if (eyeside == 0)
            {
                eyestate = "左眼";
            }
            else if (eyeside == 1)
            {
                eyestate = "右眼";
            }
            else if (eyeside == 2)
            {
                eyestate = "双眼";
            }
            return eyestate;
        }
        
        #endregion
    }

}
