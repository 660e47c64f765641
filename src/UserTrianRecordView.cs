/*
 * Shows one customer's training history as a paged, filtered list, and turns the same query into a
 * printout or a saved report. Every query sends a people-train-list request with the chosen kind,
 * date range, current page and a page size of 6: the search button, a page click, showing the
 * panel, print and save. The reply returns through UserTrianRecordLogic.OnPeopleTrainList, which
 * reads isPrint and isSave to choose between PrintTrainRecord and RefreshList. RefreshList reuses
 * row objects from two pools, one for adjust-training rows (traintype / 10 == 1) and one for the
 * rest.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 客户-训练记录
    /// </summary>
    public class UserTrianRecordView : BasePanelAdapter
    {
        private Button SearchButton;
        private PageSetView mPageSetView;
        private Button PrintRecordBt;
        private Button SaveRecordBt;
        private Dropdown mKindDp;
        private SpringGUI.DatePicker mStartTime;
        private SpringGUI.DatePicker mEndTime;
        private PlayerUnit mPlayerUnit;
        private GameObject mContent;
        private GameObject mNoFindIcon;
        private GameObject mTitle;
        private Text mTitleTx;
        private Text mNameTx;
        private Text mAgeTx;
        private Text mSexTx;
        private Text mPhoneTx;
        private Text mNudeLeftTx;
        private Text mNudeRightTx;
        private Text mCavLeftTx;
        private Text mCavRightTx;
        private Text mLdsTx;
        private Text mLdcTx;
        private Text mLquguangTx;
        private Text mRdsTx;
        private Text mRdcTx;
        private Text mRquguangTx;

        /// <summary>
        /// 1-based page sent with every request, including print and save, so those act on the page
        /// currently shown.
        /// </summary>
        private int curPageNum = 1;
        /// <summary>
        /// Set true by OnShow and the search button so the next RefreshList rebuilds the page bar
        /// from the new total. Page clicks leave it false, so the bar keeps its state.
        /// </summary>
        private bool mIsNeedRefPageView;
        /// <summary>
        /// Rows shown for the current reply. RefreshList moves them all to RecordNoUseGoList before
        /// filling, so rows are reused rather than instantiated again.
        /// </summary>
        private List<RecordGo> RecordGoList;
        private Queue<RecordGo> RecordNoUseGoList;

        /// <summary>
        /// Same pooling as RecordGoList, for rows built from the adjust-training prefab.
        /// </summary>
        private List<RecordAdjustGo> RecordAdjustGoList;
        private Queue<RecordAdjustGo> RecordNoUseAdjustGoList;
        /// <summary>
        /// Set by the print or save button just before its request goes out, and read by the
        /// logic's reply handler to divert that one reply. OnShow clears both.
        /// </summary>
        public bool isPrint = false;
        public bool isSave = false;
        /// <summary>
        /// Found once in the scene and kept. It supplies LastPrintTime for the rate check and
        /// renders the saved report.
        /// </summary>
        private ReportViewScreenshot mReportViewScreenshot;

        public static string PanelName
        {
            get { return "PANEL_USERTRIANRECORD_VIEW"; }
        }

        public UserTrianRecordView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/UserManager/TrianRecordPanel");
        }

        public override void Init()
        {
            SearchButton = GameObjectTool.GetChildUIScript<Button>(this.Root, "Top/SearchBt");
            PrintRecordBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "Top/PrintBt");
            SaveRecordBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "Top/SaveBt");
            mStartTime = GameObjectTool.GetChildUIScript<SpringGUI.DatePicker>(this.Root, "Top/Begin/DatePicker");
            mEndTime = GameObjectTool.GetChildUIScript<SpringGUI.DatePicker>(this.Root, "Top/End/DatePicker");
            mKindDp = GameObjectTool.GetChildUIScript<Dropdown>(this.Root, "Top/TrianKindDropdown");
            mContent = GameObjectTool.FindChildObj(this.Root, "View/Viewport/Content");
            mNoFindIcon = GameObjectTool.FindChildObj(this.Root, "NoFind");
            mTitle = GameObjectTool.FindChildObj(this.Root, "title");
            mTitleTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_title");
            mNameTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_name");
            mAgeTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_age");
            mSexTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_sex");
            mPhoneTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_phone");
            mNudeLeftTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_nude_left");
            mNudeRightTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_nude_right");
            mCavLeftTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_cav_left");
            mCavRightTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_cav_right");
            mLdsTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_Lds");
            mLdcTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_Ldc");
            mLquguangTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_Lquguang");
            mRdsTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_Rds");
            mRdcTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_Rdc");
            mRquguangTx = GameObjectTool.GetChildUIScript<Text>(Root, "title/bg/tx_Rquguang");
            // The selected option index is sent as the kind filter in every request, so the order
            // of these entries decides which kind each index asks for.
            mKindDp.options = new List<Dropdown.OptionData>()
            {
                new Dropdown.OptionData("全部"),
                new Dropdown.OptionData("调节训练"),
                new Dropdown.OptionData("同时视训练"),
                new Dropdown.OptionData("融合训练"),
                new Dropdown.OptionData("立体视训练")
            };
            mKindDp.value = 0;

            // The null check keeps an instance already found if Init runs again. GameObject.Find
            // only returns active objects, so the screenshot canvas must be active at this point.
            if (mReportViewScreenshot == null)
            {
                mReportViewScreenshot = GameObject.Find("CanvasScreenshot/ReportViewScreenshot")
                    .GetComponentInChildren<ReportViewScreenshot>();
            }

            RecordGoList = new List<RecordGo>();
            RecordNoUseGoList = new Queue<RecordGo>();
            RecordAdjustGoList = new List<RecordAdjustGo>();
            RecordNoUseAdjustGoList = new Queue<RecordAdjustGo>();
            mPageSetView = new PageSetView();
        }

        public override void InitEvent()
        {
            base.InitEvent();

            SearchButton.onClick.AddListener(OnSearchButton);
            PrintRecordBt.onClick.AddListener(OnPrintRecord);
            SaveRecordBt.onClick.AddListener(OnSaveRecord);
        }

        private void OnPrintRecord()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Ticks count 100 ns units, so Ticks / 10000 is the current time in milliseconds. The
            // press is refused with a tip while LastPrintTime + 5 is still ahead of it.
            if (mReportViewScreenshot.LastPrintTime + 5 > System.DateTime.Now.Ticks / 10000)
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                    TipPanelParam.Get().Init("提示", "操作过于频繁，请稍后重试！！", "确认", () => { }));
                return;
            }

            // Set before sending so that the reply goes to printing instead of the list.
            isPrint = true;
            uint kind = (uint) mKindDp.value;
            uint start = Tool.GetSecondByDateTime(mStartTime.DateTime);
            // Adding 86400 - 1 seconds to a midnight end date reaches the last second of that day,
            // so choosing the same start and end day covers the whole day.
            uint end = Tool.GetSecondByDateTime(mEndTime.DateTime) + 86400 - 1;
            // Page size 6 here must match the divisor in RefreshPageSetView. Only the page being
            // shown is fetched and printed.
            REQ_cmd_peopletrainlist_req req = new REQ_cmd_peopletrainlist_req(mPlayerUnit.Pid, start, end,
                (uint) curPageNum, 6, kind);
            req.Send();
        }

        private void OnSaveRecord()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Same rate check as printing, against the same LastPrintTime.
            if (mReportViewScreenshot.LastPrintTime + 5 > System.DateTime.Now.Ticks / 10000)
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                    TipPanelParam.Get().Init("提示", "操作过于频繁，请稍后重试！！", "确认", () => { }));
                return;
            }

            // Marks the next reply for saving. The handler checks isPrint first, so if both flags
            // are set, the reply is printed and isSave stays set for the following reply.
            isSave = true;
            uint kind = (uint) mKindDp.value;
            uint start = Tool.GetSecondByDateTime(mStartTime.DateTime);
            uint end = Tool.GetSecondByDateTime(mEndTime.DateTime) + 86400 - 1;
            REQ_cmd_peopletrainlist_req req = new REQ_cmd_peopletrainlist_req(mPlayerUnit.Pid, start, end,
                (uint) curPageNum, 6, kind);
            req.Send();
        }

        /// <summary>
        /// Receives the reply to a print or save request. An empty page shows a tip, and nothing is
        /// printed or saved.
        /// </summary>
        public void PrintTrainRecord(bool isPrt, Model_cmd_peopletrainlist_over mod)
        {
            if (mod.itemList.Count == 0)
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                    TipPanelParam.Get().Init("提示", "没有训练数据，请搜索出训练数据再试！！", "确认", () => { }));
                return;
            }

            if (isPrt)
            {
                // The printer receives a JSON string built from the player and this page's items.
                // When no printer is connected, the same content goes to the printer panel.
                string content =
                    JsonUtility.ToJson(new PrinterTrainData().SetData(mPlayerUnit, mod));
                if (SQSingleton<Printer>.Instance.HadPrinterConnected())
                {
                    SQSingleton<Printer>.Instance.PrinterContent(1, content);
                }
                else
                {
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PRINTER_OPEN",
                        new PrinterContentData(1, content));
                }
            }
            else
            {
                // Saving is handed to ReportViewScreenshot with isPrt false.
                mReportViewScreenshot.PrintTrainRecord(isPrt, mPlayerUnit, mod);
            }
        }

        /// <summary>
        /// Fills the header from mPlayerUnit, which must not be null when the panel shows.
        /// </summary>
        private void ShowTop()
        {
            GameObjectTool.SetText<Text>(mTitleTx, UserManager.HospitalName + "训练记录");
            GameObjectTool.SetText<Text>(mNameTx, mPlayerUnit.Name);
            // Age is only the difference in calendar years, so someone born in any month of last
            // year shows 1. A birth in the current year gives 0, which is raised to 1 below.
            int year = System.DateTime.Today.Year - Tool.GetDateTime(mPlayerUnit.Birthday).Year;
            if (year == 0)
            {
                year = 1;
            }
            GameObjectTool.SetText<Text>(mAgeTx, year.ToString());
            GameObjectTool.SetText<Text>(mSexTx, mPlayerUnit.Sex);
            GameObjectTool.SetText<Text>(mPhoneTx, mPlayerUnit.Telphone);
            GameObjectTool.SetText<Text>(mNudeLeftTx, mPlayerUnit.Llefteye);
            GameObjectTool.SetText<Text>(mNudeRightTx, mPlayerUnit.Lrighteye);
            GameObjectTool.SetText<Text>(mCavLeftTx, mPlayerUnit.Jlefteye);
            GameObjectTool.SetText<Text>(mCavRightTx, mPlayerUnit.Jrighteye);
            GameObjectTool.SetText<Text>(mLdsTx, mPlayerUnit.Lds);
            GameObjectTool.SetText<Text>(mLdcTx, mPlayerUnit.Ldc);
            GameObjectTool.SetText<Text>(mLquguangTx, mPlayerUnit.Lquguang);
            GameObjectTool.SetText<Text>(mRdsTx, mPlayerUnit.Rds);
            GameObjectTool.SetText<Text>(mRdcTx, mPlayerUnit.Rdc);
            GameObjectTool.SetText<Text>(mRquguangTx, mPlayerUnit.Rquguang);
        }

        /// <summary>
        /// Each show resets the print and save flags and takes the player that the logic passed
        /// through m_params. It sets both dates to today and requests page 1 with a fresh page bar.
        /// The list stays hidden until RefreshList shows it.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            isPrint = false;
            isSave = false;
            mNoFindIcon.SetActive(false);
            mPlayerUnit = m_params as PlayerUnit;
            mContent.SetActive(false);
            ShowTop();
            mStartTime.DateTime = System.DateTime.Today;
            mEndTime.DateTime = System.DateTime.Today;
            mIsNeedRefPageView = true;
            SendSearch(1);
        }

        private void RefreshPageSetView(int pCount)
        {
            // Rounds up to whole pages of 6, e.g. 13 records give 3 pages and 0 records give 0.
            int pageCount = Mathf.CeilToInt((float) pCount / 6);
            mPageSetView.SetParams(new PageSetParame()
                .Init(pageCount, OnPageClick, curPageNum, 21, 60));
            mPageSetView.ShowPanel(Transf, false, null);
            mPageSetView.HideInputField();

            mIsNeedRefPageView = false;
        }

        /// <summary>
        /// Instantiates one ordinary row under mContent and caches its Text children. It is only
        /// called when the free queue is empty.
        /// </summary>
        private RecordGo AddRecordGos()
        {
            string path = ResTool.GetResPath("UI/UserManager/TrianRecordPanelCeil", "prefab");
            GameObject go = GameObjectTool.AddChild(mContent, ResTool.LoadNoInstantiate<GameObject>(path));
            RecordGo rg = new RecordGo()
            {
                go = go,
                startTimeTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_tm"),
                kindTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_kind"),
                sumTimeTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_sumTime"),
                eyeTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_eye"),
                sizeTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_size"),
                paramTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_param"),
                divideTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_divide"),
                fucouTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_fucou"),
                stereTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_stere"),
                accuracyTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_accuracy"),
                scoreTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_score"),
            };
            return rg;
        }

        /// <summary>
        /// Adjust-training counterpart of AddRecordGos, with its own prefab and extra positive and
        /// negative columns.
        /// </summary>
        private RecordAdjustGo AddAdjustRecordGos()
        {
            string path = ResTool.GetResPath("UI/UserManager/TrianRecordPanelAdjustCeil", "prefab");
            GameObject go = GameObjectTool.AddChild(mContent, ResTool.LoadNoInstantiate<GameObject>(path));
            RecordAdjustGo rg = new RecordAdjustGo()
            {
                go = go,
                startTimeTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_tm"),
                kindTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_kind"),
                sumTimeTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_sumTime"),
                eyeTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_eye"),
                periodTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_period"),
                tx_param_p = GameObjectTool.GetChildUIScript<Text>(go, "tx_param_p"),
                tx_param_n = GameObjectTool.GetChildUIScript<Text>(go, "tx_param_n"),
                tx_kssb_p = GameObjectTool.GetChildUIScript<Text>(go, "tx_kssb_p"),
                tx_kssb_n = GameObjectTool.GetChildUIScript<Text>(go, "tx_kssb_n"),
                tx_jssb_p = GameObjectTool.GetChildUIScript<Text>(go, "tx_jssb_p"),
                tx_jssb_n = GameObjectTool.GetChildUIScript<Text>(go, "tx_jssb_n"),
                tx_fsjz_p = GameObjectTool.GetChildUIScript<Text>(go, "tx_fsjz_p"),
                tx_fsjz_n = GameObjectTool.GetChildUIScript<Text>(go, "tx_fsjz_n"),
                tx_accuracy_p = GameObjectTool.GetChildUIScript<Text>(go, "tx_accuracy_p"),
                tx_accuracy_n = GameObjectTool.GetChildUIScript<Text>(go, "tx_accuracy_n"),
                scoreTx = GameObjectTool.GetChildUIScript<Text>(go, "tx_score"),
            };
            return rg;
        }

        /// <summary>
        /// Fills an adjust-training row. The struct holds only references, so writes through its
        /// Text fields reach the pooled row even though the struct is passed by value.
        /// </summary>
        private void SetAdjustRecordGo(RecordAdjustGo rg, Model_cmd_peopletrainlist_sucItem it)
        {
            rg.startTimeTx.text = Tool.GetDateStr(it.createtime, "yyyy年MM月dd日 HH:mm:ss");
            GameObjectTool.SetText<Text>(rg.kindTx,
                TrainParamUnit.GetTrainKindNameByTrainType(it.traintype));
            // Both times are divided by 60, e.g. traintime 900 and sumtime 1800 give "15/30(分钟)".
            GameObjectTool.SetText<Text>(rg.sumTimeTx,
                (it.traintime / 60).ToString() + "/" + (it.sumtime / 60).ToString() + "(分钟)");
            // RefreshList only calls this for cType 1, so from there this branch always runs.
            if ((int) it.traintype / 10 == 1)
            {
                string[] eye = new[] {"左眼", "右眼", "双眼"};
                // eyeNMT indexes left, right or both, and must be 0 to 2.
                GameObjectTool.SetText<Text>(rg.eyeTx, eye[it.eyeNMT]);
                // PicsizeType 0 uses the 15-step decimal scale and any other value uses the 4-step
                // fraction scale. All four size indexes must fall inside the chosen scale.
                if (it.PicsizeType == 0)
                {
                    string[] size = new[]
                    {
                        "0.1", "0.12", "0.15", "0.2", "0.25", "0.3", "0.4", "0.5", "0.6", "0.7", "0.8", "0.9", "1.0",
                        "1.2", "1.5"
                    };
                    GameObjectTool.SetText<Text>(rg.tx_kssb_p, size[it.POriPicSize]);
                    GameObjectTool.SetText<Text>(rg.tx_kssb_n, size[it.NOriPicSize]);
                    GameObjectTool.SetText<Text>(rg.tx_jssb_p, size[it.picsize]);
                    GameObjectTool.SetText<Text>(rg.tx_jssb_n, size[it.NPicSize]);
                }
                else
                {
                    string[] size = new[]
                    {
                        "20/50", "20/40", "20/30", "20/20"
                    };
                    GameObjectTool.SetText<Text>(rg.tx_kssb_p, size[it.POriPicSize]);
                    GameObjectTool.SetText<Text>(rg.tx_kssb_n, size[it.NOriPicSize]);
                    GameObjectTool.SetText<Text>(rg.tx_jssb_p, size[it.picsize]);
                    GameObjectTool.SetText<Text>(rg.tx_jssb_n, size[it.NPicSize]);
                }

                GameObjectTool.SetText<Text>(rg.tx_fsjz_p, it.Relax ?? "");
                GameObjectTool.SetText<Text>(rg.tx_fsjz_n, it.Nervous ?? "");
                // Lens-parameter labels are indexed by each eye's positive and negative values.
                // eyeNMT decides whether one eye is shown or both as "L:… R:…".
                string[] param = new[]
                {
                    "遮挡", "红蓝", "-1.50D", "+1.50D", "-2.0D", "+2.0D", "-2.50D", "+2.50D", "-3.0D",
                    "+3.0D", "-4.0D", "-5.0D"
                };
                if (it.eyeNMT == 0)
                {
                    GameObjectTool.SetText<Text>(rg.tx_param_p, param[it.lefteyepositive]);
                    GameObjectTool.SetText<Text>(rg.tx_param_n, param[it.lefteyenegative]);
                }
                else if (it.eyeNMT == 1)
                {
                    GameObjectTool.SetText<Text>(rg.tx_param_p, param[it.righteyepositive]);
                    GameObjectTool.SetText<Text>(rg.tx_param_n, param[it.righteyenegative]);
                }
                else if (it.eyeNMT == 2)
                {
                    GameObjectTool.SetText<Text>(rg.tx_param_p,
                        "L:" + param[it.lefteyepositive] + " R:" + param[it.righteyepositive]);
                    GameObjectTool.SetText<Text>(rg.tx_param_n,
                        "L:" + param[it.lefteyenegative] + " R:" + param[it.righteyenegative]);
                }
                GameObjectTool.SetText<Text>(rg.periodTx,
                    it.averageperiod.ToString() + "cpm/分钟");
            }

            // PosAccuracy is parsed as a fraction and shown as a percentage with up to two
            // decimals, e.g. "0.8536" gives "85.36%" and "0.5" gives "50%". It must be numeric,
            // whereas a blank NegAccuracy just shows empty.
            GameObjectTool.SetText<Text>(rg.tx_accuracy_p,
                ((float.Parse(it.PosAccuracy) * 100f)).ToString("0.##") + "%");
            GameObjectTool.SetText<Text>(rg.tx_accuracy_n,
                string.IsNullOrWhiteSpace(it.NegAccuracy)
                    ? ""
                    : ((float.Parse(it.NegAccuracy) * 100f)).ToString("0.##") + "%");
            GameObjectTool.SetText<Text>(rg.scoreTx, it.score.ToString() ?? "");
            rg.go.SetActive(true);
        }

        /// <summary>
        /// Fills a row for the other training types, choosing columns by traintype / 10 (2, 3 or
        /// 4). Columns that don't apply show "-". Any other group only gets time, kind, accuracy
        /// and score written, keeping earlier text in the rest.
        /// </summary>
        private void SetRecordGo(RecordGo rg, Model_cmd_peopletrainlist_sucItem it)
        {
            rg.startTimeTx.text = Tool.GetDateStr(it.createtime, "yyyy年MM月dd日 HH:mm:ss");
            GameObjectTool.SetText<Text>(rg.kindTx,
                TrainParamUnit.GetTrainKindNameByTrainType(it.traintype));
            GameObjectTool.SetText<Text>(rg.sumTimeTx,
                (it.traintime / 60).ToString() + "/" + (it.sumtime / 60).ToString() + "(分钟)");
            int cType = (int) it.traintype / 10;
            if (cType == 2)
            {
                string[] eye = new[] {"左眼抑制", "右眼抑制", "交替抑制"};
                GameObjectTool.SetText<Text>(rg.eyeTx, eye[it.eyeNMT]);
                string[] size = new[] {"5度", "3度"};
                // Out-of-range picsize shows "-" instead of indexing.
                if (it.picsize < size.Length)
                {
                    GameObjectTool.SetText<Text>(rg.sizeTx, size[it.picsize]);
                }
                else
                {
                    GameObjectTool.SetText<Text>(rg.sizeTx, "-");
                }

                GameObjectTool.SetText<Text>(rg.paramTx, "-");
                GameObjectTool.SetText<Text>(rg.divideTx, "-");
                GameObjectTool.SetText<Text>(rg.fucouTx, "-");
                GameObjectTool.SetText<Text>(rg.stereTx, "-");
            }
            else if (cType == 3)
            {
                string[] eye = new[] {"近融合", "远融合"};
                GameObjectTool.SetText<Text>(rg.eyeTx, eye[it.eyeNMT]);
                string[] size = new[] {"5度", "3度"};
                // Here picsize is indexed directly, so it must be 0 or 1.
                GameObjectTool.SetText<Text>(rg.sizeTx, size[it.picsize]);
                GameObjectTool.SetText<Text>(rg.paramTx, "-");
                string _exam_rh_divide;
                // 999 and 1000 map to fixed labels. Any other value gets a minus sign and Δ, e.g.
                // 12 becomes "-12Δ".
                if (it.exam_rh_divide == 999)
                    _exam_rh_divide = "-";
                else if (it.exam_rh_divide == 1000)
                    _exam_rh_divide = "<-47Δ";
                else
                    _exam_rh_divide = "-" + it.exam_rh_divide.ToString() + "Δ";
                GameObjectTool.SetText<Text>(rg.divideTx, _exam_rh_divide);
                string _exam_rh_fucou;
                // Same mapping with a plus sign, e.g. 8 becomes "+8Δ".
                if (it.exam_rh_fucou == 999)
                    _exam_rh_fucou = "-";
                else if (it.exam_rh_fucou == 1000)
                    _exam_rh_fucou = ">47Δ";
                else
                    _exam_rh_fucou = "+" + it.exam_rh_fucou.ToString() + "Δ";
                GameObjectTool.SetText<Text>(rg.fucouTx, _exam_rh_fucou);
                GameObjectTool.SetText<Text>(rg.stereTx, "-");
            }
            else if (cType == 4)
            {
                string[] eye = new[] {"近立体", "远立体"};
                GameObjectTool.SetText<Text>(rg.eyeTx, eye[it.eyeNMT]);
                GameObjectTool.SetText<Text>(rg.sizeTx, "-");
                GameObjectTool.SetText<Text>(rg.paramTx, "-");
                GameObjectTool.SetText<Text>(rg.divideTx, "-");
                GameObjectTool.SetText<Text>(rg.fucouTx, "-");
                // 999 shows "-". Otherwise the value is followed by a double quote, e.g. 100
                // becomes 100".
                GameObjectTool.SetText<Text>(rg.stereTx, it.exam_stere == 999 ? "-" : it.exam_stere + "\"");
            }

            // Same fraction-to-percent conversion as the adjust row, e.g. "0.75" gives "75%".
            GameObjectTool.SetText<Text>(rg.accuracyTx,
                (float.Parse(it.accuracy) * 100f).ToString("0.##") + "%");
            GameObjectTool.SetText<Text>(rg.scoreTx, it.score.ToString() ?? "");
            rg.go.SetActive(true);
        }

        /// <summary>
        /// Rebuilds the visible list for one reply. It sorts the items newest first by createtime
        /// and rebuilds the page bar when flagged. Every shown row goes back to its free queue,
        /// then each item takes a row from the queue for its group, or a new one when that queue is
        /// empty. Rows still queued at the end are hidden.
        /// </summary>
        public void RefreshList(Model_cmd_peopletrainlist_over mod)
        {
            mContent.SetActive(true);
            mod.itemList.Sort((a, b) => { return (int) (b.createtime - a.createtime); });
            var list = mod.itemList;
            int totalnum = (int) mod.totalnum;
            if (mIsNeedRefPageView == true)
            {
                RefreshPageSetView(totalnum);
            }

            // The no-result icon follows the server total, not this page's item count.
            mNoFindIcon.SetActive(totalnum == 0);
            // Returning all rows first means each reply rewrites every row from scratch, and the
            // queue hands rows back in the order they were shown.
            foreach (var item in RecordGoList)
            {
                RecordNoUseGoList.Enqueue(item);
            }

            foreach (var item in RecordAdjustGoList)
            {
                RecordNoUseAdjustGoList.Enqueue(item);
            }

            RecordGoList.Clear();
            RecordAdjustGoList.Clear();
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                var it = list[i];
                int cType = (int) it.traintype / 10;
                // Types in the 10s (e.g. traintype 11 gives cType 1) use the adjust prefab. All
                // others share the ordinary one.
                if (cType - 1 == 0)
                {
                    RecordAdjustGo rg;
                    if (RecordNoUseAdjustGoList.Count > 0)
                    {
                        rg = RecordNoUseAdjustGoList.Dequeue();
                    }
                    else
                    {
                        rg = AddAdjustRecordGos();
                    }

                    RecordAdjustGoList.Add(rg);
                    SetAdjustRecordGo(rg, it);
                }
                else
                {
                    RecordGo rg;
                    if (RecordNoUseGoList.Count > 0)
                    {
                        rg = RecordNoUseGoList.Dequeue();
                    }
                    else
                    {
                        rg = AddRecordGos();
                    }

                    RecordGoList.Add(rg);
                    SetRecordGo(rg, it);
                }
            }

            // Rows left in the queues weren't needed for this page and are hidden. The rows in use
            // were reactivated by the Set methods.
            foreach (var item in RecordNoUseGoList)
            {
                GameObjectTool.SetActiveSelf(item.go, false);
            }

            foreach (var item in RecordNoUseAdjustGoList)
            {
                GameObjectTool.SetActiveSelf(item.go, false);
            }
        }

        /// <summary>
        /// Cached references to one adjust-training row. Copies share the same GameObject and
        /// Texts.
        /// </summary>
        struct RecordAdjustGo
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
        /// Cached references to one ordinary row, shared by every copy of the struct.
        /// </summary>
        struct RecordGo
        {
            public GameObject go;
            public Text startTimeTx;
            public Text kindTx;
            public Text sumTimeTx;
            public Text eyeTx;
            public Text sizeTx;
            public Text paramTx;
            public Text divideTx;
            public Text fucouTx;
            public Text stereTx;
            public Text accuracyTx;
            public Text scoreTx;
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
        /// Hides this panel and asks for the user main panel to open.
        /// </summary>
        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERMAIN_OPEN", null);
        }

        /// <summary>
        /// Stores the page before sending, so later print and save requests fetch the same page.
        /// Kind and dates are read fresh from the controls each time.
        /// </summary>
        private void SendSearch(int page)
        {
            curPageNum = page;
            uint kind = (uint) mKindDp.value;
            uint start = Tool.GetSecondByDateTime(mStartTime.DateTime);
            uint end = Tool.GetSecondByDateTime(mEndTime.DateTime) + 86400 - 1;
            REQ_cmd_peopletrainlist_req req = new REQ_cmd_peopletrainlist_req(mPlayerUnit.Pid, start, end,
                (uint) curPageNum, 6, kind);
            req.Send();
        }

        /// <summary>
        /// Page-bar callback. It doesn't set mIsNeedRefPageView, so the bar isn't rebuilt.
        /// </summary>
        public void OnPageClick(int page)
        {
            SendSearch(page);
        }

        /// <summary>
        /// A new search starts at page 1 and rebuilds the page bar for the new total.
        /// </summary>
        private void OnSearchButton()
        {
            SourceManager.Instance.PlayButtonAudio();
            mIsNeedRefPageView = true;
            SendSearch(1);
        }
    }
}
