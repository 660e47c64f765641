/*
 * Shows a player's check records as XCharts line charts on three tabs: 0 for adjust records, 1 for
 * fusion with two series, and 2 for stereopsis. Choosing a tab resets to page 1 and sends a paged
 * request of 10 records. The logic class feeds responses into the public Refresh methods, which
 * redraw the chart and, when flagged, rebuild the pager from the total count. On tab 0, the eye
 * list response fills the eye-side and optotype dropdowns from mEyeDictList and requests filtered
 * records. Dropdown changes and page clicks then resend that request, using codes recovered from
 * the dropdown captions. Save and print hand the current tab's records to ReportViewScreenshot.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using XCharts;
using Debug = UnityEngine.Debug;
using Text = UnityEngine.UI.Text;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// CheckRecordChartView视图层
    /// </summary>
    public class CheckRecordChartView : BasePanelAdapter
	{
	    /// <summary>
	    /// Name under which the logic class shows this panel.
	    /// </summary>
	    public static string PanelName { get { return "PANEL_CHECKRECORDCHART_VIEW"; } }

        /// <summary>
        /// Every toggle under toggleGroup in hierarchy order; a toggle's position in this array is
        /// the tab index stored in mCurPidx.
        /// </summary>
        private UnityEngine.UI.Toggle[] mToggles;
        /// <summary>
        /// The adjust tab's toggle; its state also shows or hides both dropdowns.
        /// </summary>
        private UnityEngine.UI.Toggle mAdjustToggle;

        /// <summary>
        /// Init hides the print button; print and save both go through OnPrintClick, differing only
        /// in the flag.
        /// </summary>
        private UnityEngine.UI.Button mPrintBtn;
        private UnityEngine.UI.Button mSaveBtn;

        /// <summary>
        /// Shown in place of a chart whenever the current response has no records.
        /// </summary>
        private GameObject mNoFind;
        private GameObject mAdjustPanl;
        private UnityEngine.UI.Dropdown mYanBieDropdown;
        private UnityEngine.UI.Dropdown mShiBiaoDropdown;

        private GameObject mRonghePanl;
        private GameObject m3DEyePanl;

        private LineChart mAdjustLine;
        private LineChart mRongheLine;
        private LineChart m3DEyeLine;

        /// <summary>
        /// Records from the last response for each tab; OnPrintClick passes the current tab's list
        /// on unchanged.
        /// </summary>
        private List<Model_cmd_peopleadjustlist_sucItem> VisionImproves;
        private List<Model_cmd_peopleronghelist_sucItem> BlendImproves;
        private List<Model_cmd_peoplelitishilist_sucItem> StereopsisImproves;

        /// <summary>
        /// 当前选中的页面 下标
        /// </summary>
        private int mCurPidx = 0;

        /// <summary>
        /// Page number put into every request; tab and optotype changes reset it to 1, and the
        /// pager sets it through OnPageClick.
        /// </summary>
        private int mCurPage = 0;

        private PlayerUnit mPlayer;
        private PageSetView mPageSetView;
        private ReportViewScreenshot mReportViewScreenshot;
        /// <summary>
        /// Maps an eye-side code (a position in mEyeside) to the optotype codes (positions in
        /// mOptotypesize) found in the last eye list response.
        /// </summary>
        private Dictionary<int, List<int>> mEyeDictList;
        /// <summary>
        /// A text's position here is its optotype code in responses and requests, e.g. code 6 is
        /// "0.25"; the dropdown captions are turned back into codes by searching this list.
        /// </summary>
        private List<string> mOptotypesize = new List<string>() { "0.8","0.7","0.6","0.5","0.4","0.3","0.25", "0.2", "0.15", "0.1" };
        /// <summary>
        /// 固定的眼别字典
        /// </summary>
        private List<string> mEyeside = new List<string>() { "左眼", "右眼", "双眼"};

        /// <summary>
        /// 当前的视标列表
        /// </summary>
        private List<string> mCurOptotypesize = new List<string>();
        /// <summary>
        /// Texts of the eye-side dropdown in the order first seen in the eye list response; its
        /// positions need not match the codes in mEyeside.
        /// </summary>
        private List<string> mCurEyeside = new List<string>();
        /// <summary>
        /// Set when the tab or optotype changes, so that the next response rebuilds the pager from
        /// its total; RefreshPageSetView clears it.
        /// </summary>
        private bool mIsNeedRefPageView;

        public CheckRecordChartView()
        {
            // A content panel at level 1, built from the prefab path below.
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/UserManager/CheckRecordChartPanel");
        }

        public override void Init()
        {
            // Collected in hierarchy order, which fixes the tab numbering used throughout the
            // view.
            this.mToggles = this.Root.FindChildObj("WhiteBgImg/toggleGroup").transform.GetComponentsInChildren<UnityEngine.UI.Toggle>();
            this.mAdjustToggle = this.Root.GetChildUIScript<UnityEngine.UI.Toggle>("WhiteBgImg/toggleGroup/AdjustToggle");

            this.mAdjustPanl = this.Root.FindChildObj("WhiteBgImg/AdjustPanl");
            this.mRonghePanl = this.Root.FindChildObj("WhiteBgImg/RonghePanl");
            this.m3DEyePanl = this.Root.FindChildObj("WhiteBgImg/3DEyePanl");
            this.mNoFind = this.Root.FindChildObj("WhiteBgImg/NoFind");
            this.mAdjustLine = mAdjustPanl.GetChildUIScript<LineChart>("LineChart");

            this.mYanBieDropdown = this.Root.GetChildUIScript<UnityEngine.UI.Dropdown>("WhiteBgImg/YanBieDropdown");
            this.mShiBiaoDropdown = this.Root.GetChildUIScript<UnityEngine.UI.Dropdown>("WhiteBgImg/ShiBiaoDropdown");

            this.mRongheLine = mRonghePanl.GetChildUIScript<LineChart>("LineChart");
            this.m3DEyeLine = m3DEyePanl.GetChildUIScript<LineChart>("LineChart");
            this.mPrintBtn = this.Root.GetChildUIScript<UnityEngine.UI.Button>("WhiteBgImg/PrintBt");
            this.mPrintBtn.gameObject.SetActive(false);

            this.mSaveBtn = this.Root.GetChildUIScript<UnityEngine.UI.Button>("WhiteBgImg/SaveBt");
            if (mReportViewScreenshot == null)
            {
                // The screenshot helper is looked up by its scene path only when it has not been
                // found yet.
                mReportViewScreenshot = GameObject.Find("CanvasScreenshot/ReportViewScreenshot").GetComponentInChildren<ReportViewScreenshot>();
            }
            mPageSetView = new PageSetView();
            // Both dropdowns start empty; the eye list response and ShiBiaoChangeWithYanBie fill
            // them.
            mYanBieDropdown.options.Clear();
            mShiBiaoDropdown.options.Clear();
        }

        public override void OnShow()
        {
            base.OnShow();
            if (this.m_params != null)
            {
                // Without parameters the previous player is kept, and every request uses
                // mPlayer.Pid.
                mPlayer = this.m_params as PlayerUnit;
            }

            // Setting isOn to true raises onValueChanged and so OnToggleChange, but an already-on
            // toggle raises nothing, so the else branch calls the handler directly; either way the
            // first tab reloads on every show.
            if (!mToggles[0].isOn)
            {
                mToggles[0].isOn = true;
            }
            else
            {
                this.OnToggleChange(true);
            }
        }

        private void RefreshPageSetView(int maxCount)
        {
            // Pages hold 10 records, e.g. a total of 25 gives 2.5, rounded up to 3 pages; a total
            // of 0 gives 0 pages.
            int maxPage = Mathf.CeilToInt((float)maxCount / 10);
            mPageSetView.SetParams<PageSetParame>(new PageSetParame().Init(maxPage, OnPageClick, mCurPage, 0, 60));
            // The pager is shown under this panel's transform.
            mPageSetView.ShowPanel(this.Transf, false);
            mIsNeedRefPageView = false;
        }

        public override void InitEvent()
        {
            base.InitEvent();

            for (int i = 0; i < this.mToggles.Length; i++)
            {
                // All toggles share one handler, which also runs for the toggle being switched off
                // and ignores that call.
                this.mToggles[i].onValueChanged.AddListener(this.OnToggleChange);
            }

            this.Root.GetChildUIScript<UnityEngine.UI.Button>("TitleImg/BackBt").onClick.AddListener(OnBackBt);

            // Each chart gets its value-to-index function from the three defined below.
            mAdjustLine.GetIndexAction = GetIndexByVision;
            mRongheLine.GetIndexAction = GetIndexByBlend;
            m3DEyeLine.GetIndexAction = GetIndexByStere;
            mPrintBtn.onClick.AddListener(() => { OnPrintClick(true); });
            mSaveBtn.onClick.AddListener(() => { OnPrintClick(false); });
            mYanBieDropdown.onValueChanged.AddListener(OnYanBieChanged);
            mShiBiaoDropdown.onValueChanged.AddListener(OnShiBiaoChanged);
            mAdjustToggle.onValueChanged.AddListener(OnAdjustToggleChanged);
        }

        /// <summary>
        /// The dropdowns are visible only while the adjust tab is on; refreshing updates the
        /// captions after their options change.
        /// </summary>
        private void OnAdjustToggleChanged(bool arg0)
        {
            this.mYanBieDropdown.gameObject.SetActive(arg0);
            this.mShiBiaoDropdown.gameObject.SetActive(arg0);

            if (arg0)
            {
                mYanBieDropdown.RefreshShownValue();
                mShiBiaoDropdown.RefreshShownValue();
            }
        }

        private void SendReq()
        {
            switch (mCurPidx)
            {
                case 0:
                    // Page size 10 here matches the divisor in RefreshPageSetView.
                    REQ_cmd_peopleadjustlist_req req_adjust = new REQ_cmd_peopleadjustlist_req(mPlayer.Pid, (uint)mCurPage, 10);
                    req_adjust.Send();
                    break;
                case 1:
                    REQ_cmd_peopleronghelist_req req_ronghe = new REQ_cmd_peopleronghelist_req(mPlayer.Pid, (uint)mCurPage, 10);
                    req_ronghe.Send();
                    break;
                case 2:
                    REQ_cmd_peoplelitishilist_req req_3DEye = new REQ_cmd_peoplelitishilist_req(mPlayer.Pid, (uint)mCurPage, 10);
                    req_3DEye.Send();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ignores switch-off events, takes the tab index from the toggle that is on, hides all
        /// three panels until the response decides which to show, and requests page 1.
        /// </summary>
        private void OnToggleChange(bool arg0)
        {
            if (!arg0)
            {
                return;
            }

            for (int i = 0; i < this.mToggles.Length; i++)
            {
                if (this.mToggles[i].isOn)
                {
                    this.mCurPidx = i;
                }
            }

            mAdjustPanl.SetActive(false);
            mRonghePanl.SetActive(false);
            m3DEyePanl.SetActive(false);
            mCurPage = 1;
            mIsNeedRefPageView = true;
            SendReq();
        }

        /// <summary>
        /// Clamps to 0..9 at 4 units per step, e.g. 20 gives 5, 40 gives 9 and -3 gives 0; 36 gives
        /// 9 either way, so the clamp joins the linear part without a jump.
        /// </summary>
        private float GetIndexByVision(float vision)
        {
            if (vision > 36)
            {
                return 9;
            }
            else if (vision < 0)
            {
                return 0;
            }
            else
            {
                return vision / 4;
            }
        }

        /// <summary>
        /// Uses the absolute value at 3 units per step up to 45, e.g. -12 gives 4 and 60 gives 15;
        /// the last branch is reached only for NaN.
        /// </summary>
        private float GetIndexByBlend(float blend)
        {
            float bl = Mathf.Abs(blend);
            if (bl >= 0 && bl <= 45)
            {
                return bl / 3;
            }
            else if (bl > 45)
            {
                return 15;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// A piecewise-linear and decreasing map with breakpoints 1200→1, 800→2, 400→3, 200→4,
        /// 100→5, 60→6, 40→7, 20→8 and 0→9, continuous at each breakpoint; e.g. 600 gives 3 -
        /// 200/400 = 2.5, and 10 gives 8.5.
        /// </summary>
        private float GetIndexByStere(float stere)
        {
            if (stere >= 1200)
            {
                return 1f;
            }
            else if (stere >= 800)
            {
                return 2f - (stere - 800f) / 400f;
            }
            else if (stere >= 400)
            {
                return 3f - (stere - 400) / 400f;
            }
            else if (stere >= 200)
            {
                return 4f - (stere - 200) / 200f;
            }
            else if (stere >= 100)
            {
                return 5f - (stere - 100) / 100f;
            }
            else if (stere >= 60)
            {
                return 6f - (stere - 60) / 40f;
            }
            else if (stere >= 40)
            {
                return 7f - (stere - 40f) / 20;
            }
            else if (stere >= 20)
            {
                return 8f - (stere - 20f) / 20;
            }
            else if (stere > 0)
            {
                return 9 - stere / 20;
            }
            else
            {
                return 9;
            }
        }

        /// <summary>
        /// pCount is the server's total, used only for the pager; the chart draws just the records
        /// in VisionImproves.
        /// </summary>
        private void RefreshAdjust(int pCount)
        {
            if (mIsNeedRefPageView)
            {
                RefreshPageSetView(pCount);
            }
            if (VisionImproves != null && VisionImproves.Count > 0)
            {
                OnAdjustToggleChanged(true);
                mAdjustPanl.SetActive(true);
                mNoFind.SetActive(false);
                // The axis labels and series are cleared before one fresh line series is added, so
                // repeated responses replace the chart instead of adding to it.
                mAdjustLine.xAxes[0].ClearData();
                mAdjustLine.xAxes[0].splitNumber = 10;
                mAdjustLine.RemoveData();
                mAdjustLine.AddSerie(SerieType.Line);
                Model_cmd_peopleadjustlist_sucItem firstItem = VisionImproves[0];
                Logger.Log($"RefreshAdjust mYanBieDropdown.value:{mYanBieDropdown.value} will set:{(int)firstItem.eyeside},mShiBiaoDropdown.value:{mShiBiaoDropdown.value} will set:{(int)firstItem.optotypesize}");
                // The first record's codes become dropdown positions through their texts, e.g. if
                // mCurEyeside is ["右眼", "双眼"], eye code 2 becomes position 1.
                int yanbieIndex = GetRealYanBie(firstItem.eyeside);
                mYanBieDropdown.SetValueWithoutNotify(yanbieIndex);
                // The optotype options must be rebuilt for this eye before the optotype position
                // is looked up; SetValueWithoutNotify keeps OnYanBieChanged and OnShiBiaoChanged
                // from firing and sending another request.
                ShiBiaoChangeWithYanBie(yanbieIndex);
                int shibiaoIndex = GetRealShiBiao(firstItem.optotypesize);
                mShiBiaoDropdown.SetValueWithoutNotify(shibiaoIndex);
                mYanBieDropdown.RefreshShownValue();
                mShiBiaoDropdown.RefreshShownValue();
                mAdjustLine.series.GetSerie(0).name = GetYBContent((int)firstItem.eyeside);
                mAdjustLine.series.GetSerie(0).lineType = LineType.Smooth;
                mAdjustLine.legend.show = true;
                mAdjustLine.legend.location = Location.defaultBottom;
                mAdjustLine.legend.location.bottom = -60f;
                // A single record is added twice so the line gets two points.
                if (VisionImproves.Count == 1)
                {
                    for (int i = 0; i <= 1; i++)
                    {
                        // The date format contains a newline, giving a two-line axis label.
                        mAdjustLine.AddXAxisData(Tool.GetDateStr(VisionImproves[0].createtime, "yyyy/MM/dd\nHH:mm:ss"));
                        mAdjustLine.AddData(0, VisionImproves[0].exam_period);
                    }
                }
                else
                {
                    for (int i = 0; i < VisionImproves.Count; i++)
                    {
                        mAdjustLine.AddXAxisData(Tool.GetDateStr(VisionImproves[i].createtime, "yyyy/MM/dd\nHH:mm:ss"));
                        mAdjustLine.AddData(0, VisionImproves[i].exam_period);
                    }
                }
            }
            else
            {
                mNoFind.SetActive(true);
                mAdjustPanl.SetActive(false);
            }
        }

        /// <summary>
        /// eyeside must be 0..2 to index mEyeside; if that text is absent from the dropdown, the
        /// errors are logged and position 0 is used.
        /// </summary>
        private int GetRealYanBie(uint eyeside)
        {
            var content = mEyeside[(int)eyeside];
            var yanbie = mCurEyeside.IndexOf(content);
            if (yanbie < 0)
            {
                Logger.LogError($"GetRealYanBie Error eyeside:{eyeside},defaultContent:{content}");
                mCurEyeside.ForEach((s) => { Logger.LogError("GetRealYanBie Error mCurEyeside:" + s); });
                return 0;
            }
            return yanbie;
        }

        /// <summary>
        /// optotypesize must be 0..9 to index mOptotypesize; if that text is absent from the
        /// current options, the errors are logged and position 0 is used.
        /// </summary>
        private int GetRealShiBiao(uint optotypesize)
        {
            var content = mOptotypesize[(int)optotypesize];
            var yanbie = mCurOptotypesize.IndexOf(content);
            if (yanbie < 0)
            {
                Logger.LogError($"GetRealShiBiao Error optotypesize:{optotypesize},defaultContent:{content}");
                mCurOptotypesize.ForEach((s) => { Logger.LogError("GetRealYanBie Error mCurEyeside:" + s); });
                return 0;
            }
            return yanbie;
        }

        public void RefreshAdjust(Model_cmd_peopleadjustlist_over mod)
        {
            VisionImproves = mod.itemList;
            RefreshAdjust((int)mod.totalnum);
        }

        /// <summary>
        /// Rebuilds the eye-side options and mEyeDictList from the eye list. Each eye-side is added
        /// to the dropdown the first time it appears, and every item appends its optotype code
        /// under that eye. The rebuild is followed by a record request.
        /// </summary>
        public void RefreshAdjust(Model_cmd_peopleeyelist_over mod)
        {
            List<Model_cmd_peopleeyelist_sucItem> lst = mod.itemList;

            mYanBieDropdown.options.Clear();
            mShiBiaoDropdown.options.Clear();
            mCurEyeside.Clear();
            
            mEyeDictList = new Dictionary<int, List<int>>();
            foreach (Model_cmd_peopleeyelist_sucItem item in lst)
            {
                int eyeside = (int)item.eyeside;
                int opContent = (int)item.optotypesize;

                Logger.Log($"eyeside:{eyeside},optotypesize:{opContent}");
                if (!mEyeDictList.ContainsKey(eyeside))
                {
                    mEyeDictList.Add(eyeside, new List<int>());
                    var ybContent = GetYBContent(eyeside);
                    mCurEyeside.Add(ybContent);
                    mYanBieDropdown.options.Add(new UnityEngine.UI.Dropdown.OptionData(ybContent));
                }
                mEyeDictList[eyeside].Add(opContent);
            }

            // Requests the current page filtered by eye code 0 and optotype code 0; the reply's
            // first record then sets both dropdowns in RefreshAdjust.
            REQ_cmd_peopleadjusteyelist_req req = new REQ_cmd_peopleadjusteyelist_req(mPlayer.Pid, (uint)mCurPage, 10, 0, 0);
            req.Send();
        }

        public void RefreshAdjust(Model_cmd_peopleadjusteyelist_over mod)
        {
            VisionImproves = mod.itemList;
            RefreshAdjust((int)mod.totalnum);
        }

        public void RefreshMixEye(Model_cmd_peopleronghelist_over mod)
        {
            BlendImproves = mod.itemList;
            // Same flow as RefreshAdjust, but with two series on the fusion chart.
            int count = (int)mod.totalnum;
            if (mIsNeedRefPageView)
            {
                RefreshPageSetView(count);
            }
            if (BlendImproves != null && BlendImproves.Count > 0)
            {
                mRonghePanl.SetActive(true);
                mNoFind.SetActive(false);
                mRongheLine.xAxes[0].ClearData();
                mRongheLine.xAxes[0].splitNumber = 10;
                mRongheLine.RemoveData();
                // Series 0 holds exam_rh_fucou and series 1 holds exam_rh_divide, both added in
                // the same loop so their points line up with the shared date labels.
                mRongheLine.AddSerie(SerieType.Line);
                mRongheLine.AddSerie(SerieType.Line);
                mRongheLine.series.GetSerie(0).name = "集合";
                mRongheLine.series.GetSerie(0).lineType = LineType.Smooth;
                mRongheLine.series.GetSerie(1).name = "散开";
                mRongheLine.series.GetSerie(1).lineType = LineType.SmoothDash;
                mRongheLine.legend.show = true;
                mRongheLine.legend.location = Location.defaultBottom;
                mRongheLine.legend.location.bottom = -60f;
                if (BlendImproves.Count == 1)
                {
                    for (int i = 0; i <= 1; i++)
                    {
                        mRongheLine.AddXAxisData(Tool.GetDateStr(BlendImproves[0].createtime, "yyyy/MM/dd\nHH:mm:ss"));
                        // A value of 999 is plotted as 0; divide values are negated, e.g. 8 is
                        // plotted at -8.
                        mRongheLine.AddData(0, BlendImproves[0].exam_rh_fucou == 999 ? 0 : BlendImproves[0].exam_rh_fucou);
                        mRongheLine.AddData(1, BlendImproves[0].exam_rh_divide == 999 ? 0 : BlendImproves[0].exam_rh_divide * -1);
                    }
                }
                else
                {
                    for (int i = 0; i < BlendImproves.Count; i++)
                    {
                        mRongheLine.AddXAxisData(Tool.GetDateStr(BlendImproves[i].createtime, "yyyy/MM/dd\nHH:mm:ss"));
                        mRongheLine.AddData(0, BlendImproves[i].exam_rh_fucou == 999 ? 0 : BlendImproves[i].exam_rh_fucou);
                        mRongheLine.AddData(1, BlendImproves[i].exam_rh_divide == 999 ? 0 : BlendImproves[i].exam_rh_divide * -1);
                    }
                }
            }
            else
            {
                mRonghePanl.SetActive(false);
                mNoFind.SetActive(true);
            }
        }

        public void Refresh3DEye(Model_cmd_peoplelitishilist_over mod)
        {
            StereopsisImproves = mod.itemList;
            int count = (int)mod.totalnum;
            if (mIsNeedRefPageView)
            {
                RefreshPageSetView(count);
            }
            // Refresh3DEye draws one stereopsis series in the same way as the other charts.
            Debug.Log("init");
            if (StereopsisImproves != null && StereopsisImproves.Count > 0)
            {
                m3DEyePanl.SetActive(true);
                mNoFind.SetActive(false);
                m3DEyeLine.xAxes[0].ClearData();
                m3DEyeLine.xAxes[0].splitNumber = 10;
                m3DEyeLine.RemoveData();
                m3DEyeLine.AddSerie(SerieType.Line);
                m3DEyeLine.series.GetSerie(0).name = "立体视";
                m3DEyeLine.series.GetSerie(0).lineType = LineType.Smooth;
                m3DEyeLine.legend.show = true;
                m3DEyeLine.legend.location = Location.defaultBottom;
                m3DEyeLine.legend.location.bottom = -60f;
                if (StereopsisImproves.Count == 1)
                {
                    for (int i = 0; i <= 1; i++)
                    {
                        m3DEyeLine.AddXAxisData(Tool.GetDateStr(StereopsisImproves[0].createtime, "yyyy/MM/dd\nHH:mm:ss"));
                        // A value of 999 is plotted as 1200, the point GetIndexByStere maps to
                        // index 1.
                        m3DEyeLine.AddData(0, StereopsisImproves[0].exam_stere == 999 ? 1200 : StereopsisImproves[0].exam_stere);
                    }
                }
                else
                {
                    for (int i = 0; i < StereopsisImproves.Count; i++)
                    {
                        m3DEyeLine.AddXAxisData(Tool.GetDateStr(StereopsisImproves[i].createtime, "yyyy/MM/dd\nHH:mm:ss"));
                        m3DEyeLine.AddData(0, StereopsisImproves[i].exam_stere == 999 ? 1200 : StereopsisImproves[i].exam_stere);
                    }
                }
            }
            else
            {
                m3DEyePanl.SetActive(false);
                mNoFind.SetActive(true);
            }
        }

        /// <summary>
        /// Called by the pager with the new page. On tab 0 it recovers the eye-side and optotype
        /// codes from the dropdown captions, so the page request keeps the current filter. Other
        /// tabs resend their plain request. mIsNeedRefPageView is not set, so the pager stays as
        /// built.
        /// </summary>
        public void OnPageClick(int page)
        {
            mCurPage = page;
            if (mCurPidx == 0)
            {
                string yanbieText = mYanBieDropdown.captionText.text;
                int indexYB = mEyeside.IndexOf(yanbieText);
                if (indexYB < 0)
                {
                    Logger.LogError("数据错误 yanbieText:" + yanbieText);
                    return;
                }

                string shibiaoText = mShiBiaoDropdown.captionText.text;
                int indexSB = mOptotypesize.IndexOf(shibiaoText);
                if (indexSB < 0)
                {
                    Logger.LogError("数据错误 mShiBiaoDropdown.captionText.text:" + shibiaoText);
                    return;
                }
                Logger.Log($"REQ_cmd_peopleadjusteyelist_req indexYB:{indexYB},yanbieText:{yanbieText},indexSB:{indexSB},shibiaoText:{shibiaoText}");
                REQ_cmd_peopleadjusteyelist_req req = new REQ_cmd_peopleadjusteyelist_req(mPlayer.Pid, (uint)mCurPage, 10, (uint)indexYB, (uint)indexSB);
                req.Send();
            }
            else
            {
                SendReq();
            }
        }

        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this);
        }

        private void OnPrintClick(bool isPrint)
        {
            // Ticks divided by 10000 gives milliseconds, and a request within 5 of LastPrintTime
            // in that unit only shows the tip.
            if (mReportViewScreenshot.LastPrintTime + 5 > DateTime.Now.Ticks / 10000)
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("提示", "操作过于频繁，请稍后重试！！", "确认", () => { }));
                return;
            }
            // Only the current tab's list is printed or saved, and nothing happens when that list
            // is empty.
            if (mCurPidx == 0)
            {
                if (VisionImproves != null && VisionImproves.Count > 0)
                {
                    mReportViewScreenshot.PrintAdjustCheckChart(isPrint, VisionImproves);
                }
            }
            else if (mCurPidx == 1)
            {
                if (BlendImproves != null && BlendImproves.Count > 0)
                {
                    mReportViewScreenshot.PrintRongheCheckChart(isPrint, BlendImproves);
                }
            }
            else if (mCurPidx == 2)
            {
                if (StereopsisImproves != null && StereopsisImproves.Count > 0)
                {
                    mReportViewScreenshot.PrintLitiCheckChart(isPrint, StereopsisImproves);
                }
            }
        }

        /// <summary>
        /// Takes a dropdown position and turns it into an eye code through mCurEyeside's text and
        /// its index in mEyeside; a position outside mCurEyeside is used as a code directly. The
        /// optotype codes stored for that eye are then listed as texts, e.g. position 0 with
        /// mCurEyeside ["右眼"] reads mEyeDictList[1].
        /// </summary>
        private void ShiBiaoChangeWithYanBie(int eyeside)
        {
            mShiBiaoDropdown.options.Clear();
            mCurOptotypesize.Clear();
            Logger.Log($"OnYanBieChanged eyeside:{eyeside}");

            // Requires mEyeDictList to be built by the eye list response first.
            int eyeKey = eyeside >= 0 && eyeside < mCurEyeside.Count ? mEyeside.IndexOf(mCurEyeside[eyeside]) : eyeside;
            if (mEyeDictList.ContainsKey(eyeKey))
            {
                List<int> list = mEyeDictList[eyeKey];
                Logger.Log("ShiBiaoChangeWithYanBie list.Count:" + list.Count);
                string opContent = "";
                foreach (var item in list)
                {
                    opContent = mOptotypesize[item];
                    Logger.Log("ShiBiaoChangeWithYanBie opContent:" + opContent);
                    mCurOptotypesize.Add(opContent);
                    mShiBiaoDropdown.options.Add(new UnityEngine.UI.Dropdown.OptionData(opContent));
                }
            }
        }

        /// <summary>
        /// Setting the value to 0 raises onValueChanged only when the value changes, so when it is
        /// already 0, OnShiBiaoChanged is called directly; both paths end in one filtered request.
        /// </summary>
        private void OnYanBieChanged(int eyeside)
        {
            ShiBiaoChangeWithYanBie(eyeside);
            //刷新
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
        /// 查看某眼别下的某个视标记录
        /// </summary>
        /// <param name="arg0"></param>
        private void OnShiBiaoChanged(int arg0)
        {
            Logger.Log($"OnShiBiaoChanged arg0:{arg0}");
            mIsNeedRefPageView = true;
            mCurPage = 1;
            string yanbieText = mYanBieDropdown.captionText.text;
            int indexYB = mEyeside.IndexOf(yanbieText);
            if (indexYB < 0)
            {
                Logger.LogError("数据错误 yanbieText:"+ yanbieText);
                return;
            }
            
            string shibiaoText = mShiBiaoDropdown.captionText.text;
            int indexSB = mOptotypesize.IndexOf(shibiaoText);
            if (indexSB < 0)
            {
                Logger.LogError("数据错误 mShiBiaoDropdown.captionText.text:" + shibiaoText);
                return;
            }
            Logger.Log($"REQ_cmd_peopleadjusteyelist_req indexYB:{indexYB},yanbieText:{yanbieText},indexSB:{indexSB},shibiaoText:{shibiaoText}");
            REQ_cmd_peopleadjusteyelist_req req = new REQ_cmd_peopleadjusteyelist_req(mPlayer.Pid, (uint)mCurPage, 10, (uint)indexYB, (uint)indexSB);
            req.Send();
        }

        /// <summary>
        /// Eye code to text; the code must be 0..2.
        /// </summary>
        private string GetYBContent(int eyeside)
        {
            return this.mEyeside[eyeside];
        }

        public override void OnHide()
        {
            // Only the base hide runs; cached records and dropdown state remain, and OnShow
            // reloads the first tab anyway.
            base.OnHide();
        }

        public override void OnDestroy()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
