/*
 * Shows a player's records in two modes picked by a dropdown: check records (type 0) and
 * self-entry records (type 1). The user picks a date range and presses search. SendSearch sends
 * the request for the current mode with six items per page, and the reply comes back through
 * UserCheckRecordLogic into RefreshList or RefreshSelfList. Both modes share one grid root. Row
 * objects are cloned from templates on demand and cached, and each refresh hides the other mode's
 * rows. The page control is rebuilt only after a new search, and each row's detail button opens a
 * detail panel with that row's item.
 */
using System;
using System.Collections.Generic;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;
using SpringGUI;
using System.Linq;

namespace MyopiaControl.Scripts
{
    public class UserCheckRecordView : BasePanelAdapter
    {

        /// <summary>
        /// Holds one check-record row clone and its text fields, so a refresh can update the row
        /// without searching the hierarchy again.
        /// </summary>
        struct RecordGo
        {
            public GameObject go;
            public Text startTimeTx;//检查时间
            public Text tiaojieTx;
            public Text tssTx;
            public Text rongheTx;
            public Text litiTx;
            public Text praTx;
            public Text eyePosTx;   //眼位
            public Button infoBtn;//详情
        }

        /// <summary>
        /// Same caching for a self-entry row, which has only a number, an entry time and a detail
        /// button.
        /// </summary>
        struct RecordSelfGo
        {
            public GameObject go;
            public Text NumberTx;//序号
            public Text LuRuTimeTx;//录入时间
            public Button infoBtn;//详情
        }

        #region 声明

        public static string PanelName => "PANEL_USERCHECKRECORD_VIEW";

        /// <summary>
        /// One-based page of the last request. SendSearch sets it, and RefreshPageSetView passes it
        /// to the page control as the selected page.
        /// </summary>
        private int curPageNum = 1;
        private GameObject mContentTitle;
        private GameObject mContentSelfTitle;
        private Dropdown mTypeDropdown;
        private Button SearchButton;
        private PageSetView mPageSetView;
        private Button ShowChartBt; //图表按钮
        private RectTransform mContent;

        private DatePicker mStartTime;
        private DatePicker mEndTime;

        private PlayerUnit mPlayerUnit;

        private GameObject mCell;
        private GameObject mSelfCell;
        private GameObject mCellRoot;

        private GameObject mNoFindIcon;

        /// <summary>
        /// Items of the current page only. A row's detail button uses its own slot position as the
        /// index into this list.
        /// </summary>
        private List<Model_cmd_peoplechecklist_sucItem> mShowList;
        private List<Model_cmd_manualentryt_listsucItem> mShowSelfList;

        //资料
        private Text mNameTx;
        private Text mAgeTx;
        private Text mSexTx;
        private Text mPhoneTx;

        private Text mNudeLeftTx;   //裸视左
        private Text mNudeRightTx;  //裸视右
        private Text mCavLeftTx;    //矫正左
        private Text mCavRightTx;   //矫正右

        private Text mLdsTx;    //左眼调节灵敏度
        private Text mLdcTx;    //左眼调节范围
        private Text mLquguangTx;   //左瞳距
        private Text mRdsTx; //右眼调节灵敏度
        private Text mRdcTx; //右眼调节范围
        private Text mRquguangTx;   //右瞳距

        private int mCurType = -1; //0-检查记录 1-自检记录

        /// <summary>
        /// Set only by the search button and cleared after the page control is rebuilt. Page clicks
        /// therefore keep the existing page control.
        /// </summary>
        private bool mIsNeedRefPageView;

        /// <summary>
        /// Rows are kept in creation order, so a row's index here equals its grid slot and the
        /// index captured by its detail button.
        /// </summary>
        private List<RecordGo> RecordGoList;
        private List<RecordSelfGo> RecordSelfGoList;

        #endregion

        public UserCheckRecordView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/UserManager/CheckRecordPanel");
        }

        /// <summary>
        /// Finds all widgets by path under Root. The two cell objects are templates that get cloned
        /// for each row, and the grid object is the parent of those clones.
        /// </summary>
        public override void Init()
        {
            mContentTitle = GameObjectTool.FindChildObj(Root, "ContentTitle");
            mContentSelfTitle = GameObjectTool.FindChildObj(Root, "ContentSelfTitle");
            mTypeDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "Top/Type/Dropdown");
            SearchButton = GameObjectTool.GetChildUIScript<Button>(Root, "Top/SearchBt");
            ShowChartBt = GameObjectTool.GetChildUIScript<Button>(Root, "Top/ShowChartBt");
            mStartTime = GameObjectTool.GetChildUIScript<DatePicker>(Root, "Top/Begin/DatePicker");
            mEndTime = GameObjectTool.GetChildUIScript<DatePicker>(Root, "Top/End/DatePicker");

            mCell = GameObjectTool.FindChildObj(Root, "ContentCell");
            mSelfCell = GameObjectTool.FindChildObj(Root, "ContentSelfCell");
            mCellRoot = GameObjectTool.FindChildObj(Root, "View/Viewport/Content/grid");
            mContent = GameObjectTool.GetChildUIScript<RectTransform>(Root, "View/Viewport/Content");
            mNoFindIcon = GameObjectTool.FindChildObj(Root, "NoFind");

            RecordGoList = new List<RecordGo>();
            RecordSelfGoList = new List<RecordSelfGo>();
            // The page control is created here but is only shown once a search reply arrives.
            mPageSetView = new PageSetView();

        }

        public override void InitEvent()
        {
            base.InitEvent();

            mTypeDropdown.onValueChanged.AddListener(OnTypeDropdownChanged);
            SearchButton.onClick.AddListener(OnSearchButton);
            ShowChartBt.onClick.AddListener(OnShowChartClick);
        }

        public override void OnShow()
        {
            base.OnShow();
            mNoFindIcon.SetActive(false);

            // Reads the parameter that UserCheckRecordLogic passes to ShowPanel in Active.
            mPlayerUnit = m_params as PlayerUnit;

            mCellRoot.SetActive(false);
            // Resetting mCurType to -1 makes ChangeType run its full switch even if the panel was
            // last left in type 0. If setting the dropdown value fires its listener, the explicit
            // call that follows returns early because the type already matches.
            mCurType = -1;
            mTypeDropdown.value = 0;
            OnTypeDropdownChanged(0);
        }

        #region 刷新页面

        #region 通用

        private void RefreshPageSetView(int pCount)
        {
            // The page count is the total rounded up over six rows per page. For example, 13
            // records give CeilToInt(13/6f) = 3 pages, and 0 records give 0.
            int czpageCount = Mathf.CeilToInt(pCount / 6f);

            mPageSetView.SetParams(new PageSetParame().Init(czpageCount, OnPageClick, curPageNum, 21f, 60));
            mPageSetView.ShowPanel(Transf, false, null);
            mPageSetView.HideInputField();

            // Cleared so that later page replies reuse the page control instead of rebuilding it.
            mIsNeedRefPageView = false;
        }


        //检查记录项
        private RecordGo AddRecordGos()
        {
            GameObject nGo = GameObjectTool.AddChild(mCellRoot, mCell);
            var czrobj = new RecordGo();
            czrobj.go = nGo;
            czrobj.startTimeTx = GameObjectTool.GetChildUIScript<Text>(nGo, "TimeTx");
            czrobj.tiaojieTx = GameObjectTool.GetChildUIScript<Text>(nGo, "TiaoJieTx");
            czrobj.tssTx = GameObjectTool.GetChildUIScript<Text>(nGo, "TSSTx");
            czrobj.rongheTx = GameObjectTool.GetChildUIScript<Text>(nGo, "RongHeTx");
            czrobj.litiTx = GameObjectTool.GetChildUIScript<Text>(nGo, "LiTiShiTx");
            czrobj.praTx = GameObjectTool.GetChildUIScript<Text>(nGo, "RATx");
            czrobj.eyePosTx = GameObjectTool.GetChildUIScript<Text>(nGo, "EyePosTx");
            czrobj.infoBtn = GameObjectTool.GetChildUIScript<Button>(nGo, "ViewBt");

            // The index is read before Add, so it equals this row's position in RecordGoList. The
            // lambda captures this local copy.
            int idx = RecordGoList.Count;
            czrobj.infoBtn.onClick.AddListener(() =>
            {
                OnInfoClick(idx);
            });

            RecordGoList.Add(czrobj);

            return czrobj;
        }
        //自检
        private RecordSelfGo AddRecordSelfGos()
        {
            GameObject nGo = GameObjectTool.AddChild(mCellRoot, mSelfCell);
            var czrobj = new RecordSelfGo();
            czrobj.go = nGo;
            czrobj.NumberTx = GameObjectTool.GetChildUIScript<Text>(nGo, "NumberTx");
            czrobj.LuRuTimeTx = GameObjectTool.GetChildUIScript<Text>(nGo, "LuRuTimeTx");
            czrobj.infoBtn = GameObjectTool.GetChildUIScript<Button>(nGo, "ViewBt");

            // Same position capture as for check rows, taken against RecordSelfGoList.
            int idx = RecordSelfGoList.Count;
            czrobj.infoBtn.onClick.AddListener(() =>
            {
                OnInfoSelfClick(idx);
            });

            RecordSelfGoList.Add(czrobj);

            return czrobj;
        }

        #endregion

        //检查列表
        private void SetRecordGo(RecordGo rg, Model_cmd_peoplechecklist_sucItem it)
        {
            GameObjectTool.SetText(rg.startTimeTx, Tool.GetDateStr(it.createtime, "yyyy年MM月dd日 HH:mm:ss"));
            // Here and in the fields below, 999 marks a missing value and is shown as a dash.
            // Otherwise this value gets the cpm suffix.
            GameObjectTool.SetText(rg.tiaojieTx, it.exam_eyesperiod == 999 ? "-" : it.exam_eyesperiod.ToString() + "cpm");



            // exam_tongshishi is used directly as the index into this seven-entry table.
            string[] tssVal = { "左眼被抑制", "右眼被抑制", "同时视", "蓝灯在红灯左侧", "蓝灯在红灯右侧", "蓝灯在红灯上侧", "蓝灯在红灯下侧" };
            GameObjectTool.SetText(rg.tssTx, it.exam_tongshishi == 999 ? "-" : tssVal[it.exam_tongshishi]);

            // Builds the text "divide/fucou". Each half is a dash for 999, a fixed out-of-range
            // label for 1000, or the number itself. For example, divide 1000 and fucou 12 give
            // "<-47/12".
            string rvHv = "";
            if (it.exam_rh_divide == 999)
            {
                rvHv = "-";
            }
            else if (it.exam_rh_divide == 1000)
            {
                rvHv = "<-47";
            }
            else
            {
                rvHv = it.exam_rh_divide.ToString();
            }

            rvHv += "/";
            if (it.exam_rh_fucou == 999)
            {
                rvHv += "-";
            }
            else if (it.exam_rh_fucou == 1000)
            {
                rvHv += ">47";
            }
            else
            {
                rvHv += it.exam_rh_fucou.ToString();
            }

            GameObjectTool.SetText(rg.rongheTx, rvHv);
            GameObjectTool.SetText(rg.litiTx, it.exam_stere == 999 ? "-" : it.exam_stere + "\"");


            // Shows a dash if either value is 999. Otherwise both values are formatted by
            // SubGameConfig and joined with a slash.
            GameObjectTool.SetText(rg.praTx, (it.exam_nra == 999 || it.exam_pra == 999) ? "-"
                : SubGameConfig.GetNRAContent(it.exam_nra, false) + "/" + SubGameConfig.GetPRAContent(it.exam_pra, false));

            // levelpos is a string, and 999 or blank shows a dash. Otherwise the sign picks the
            // label: positive gives BI(-), and zero or negative gives BO(+). The absolute value
            // and a delta sign follow, and magnitudes of 15 or more get the abnormal suffix. For
            // example, "-16" gives "BO(+) 16Δ(眼位异常)".
            if (it.levelpos == "999" || string.IsNullOrWhiteSpace(it.levelpos))
            {
                GameObjectTool.SetText(rg.eyePosTx, " - ");
            }
            else if (Math.Abs(float.Parse(it.levelpos)) >= 15)
            {
                if (float.Parse(it.levelpos) > 0) GameObjectTool.SetText(rg.eyePosTx, "BI(-) " + Math.Abs(float.Parse(it.levelpos)) + "Δ(眼位异常)"); else GameObjectTool.SetText(rg.eyePosTx, "BO(+) " + Math.Abs(float.Parse(it.levelpos)) + "Δ(眼位异常)");
            }
            else
            {
                if (float.Parse(it.levelpos) > 0) GameObjectTool.SetText(rg.eyePosTx, "BI(-) " + Math.Abs(float.Parse(it.levelpos)) + "Δ"); else GameObjectTool.SetText(rg.eyePosTx, "BO(+) " + Math.Abs(float.Parse(it.levelpos)) + "Δ");
            }

            // Reactivates rows that an earlier refresh or type change hid.
            rg.go.SetActive(true);
        }

        //检查记录列表
        //检查列表
        public void RefreshList(Model_cmd_peoplechecklist_over mod)
        {
            mCellRoot.SetActive(true);

            // Both row sets share mCellRoot, so the self-entry rows are hidden before check rows
            // are shown.
            RecordSelfGoList.ForEach(rg => GameObjectTool.SetActiveSelf(rg.go, false));

            mShowList = mod.itemList;

            // totalnum is the match count across all pages and drives the page control and the
            // empty icon. itemList holds only this page's items.
            int pCount = (int)mod.totalnum;

            if (mIsNeedRefPageView) RefreshPageSetView(pCount);

            mNoFindIcon.SetActive(pCount == 0);



            int mShowCount = mShowList.Count;

            // Walks the six slots of a page. A slot with an item reuses or creates a row and
            // places it 80 units lower per index; for example, slot 2 sits at y = -160. A slot
            // past the item count hides any cached row.
            for (int i = 0; i < 6; ++i)
            {
                if (i < mShowCount)
                {
                    if (RecordGoList.Count < i + 1)
                    {
                        RecordGo czgo = AddRecordGos();
                        SetRecordGo(czgo, mShowList[i]);
                        czgo.go.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -80 * i);
                    }
                    else
                    {
                        SetRecordGo(RecordGoList[i], mShowList[i]);
                        RecordGoList[i].go.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -80 * i);
                    }
                }
                else
                {
                    if (RecordGoList.Count > i) RecordGoList[i].go.SetActive(false);
                }
            }

            // Content height is 51 units per shown row plus 10. For example, 4 rows give 214.
            mContent.sizeDelta = new Vector2(mContent.sizeDelta.x, 51 * mShowCount + 10);

        }



        //自检列表
        private void SetRecordSelfGo(RecordSelfGo rg, Model_cmd_manualentryt_listsucItem it)
        {
            // Shows the entry's id as the row number.
            GameObjectTool.SetText(rg.NumberTx, it.id.ToString());
            GameObjectTool.SetText(rg.LuRuTimeTx, Tool.GetDateStr(it.createtime, "yyyy年MM月dd日 HH:mm:ss"));
            GameObjectTool.SetActiveSelf(rg.go, true);
        }

        //自检记录列表
        public void RefreshSelfList(Model_cmd_manualentryt_listover mod)
        {
            mCellRoot.SetActive(true);

            // Mirror of RefreshList for self-entry items: the check rows are hidden first because
            // both modes share the grid.
            RecordGoList.ForEach(rsg => GameObjectTool.SetActiveSelf(rsg.go, false));

            mShowSelfList = mod.itemList;

            int pCount = (int)mod.totalnum;

            if (mIsNeedRefPageView) RefreshPageSetView(pCount);

            mNoFindIcon.SetActive(pCount == 0);



            int mShowCount = mShowSelfList.Count;

            Logger.Log($"RecordSelfGoList.Count:{RecordSelfGoList.Count},RecordGoList.Count:{RecordGoList.Count},max:{mShowCount}");
            // Same six-slot reuse-or-hide logic as RefreshList, applied to RecordSelfGoList.
            for (int i = 0; i < 6; ++i)
            {

                if (i < mShowCount)
                {
                    if (RecordSelfGoList.Count < i + 1)
                    {
                        RecordSelfGo czrsgo = AddRecordSelfGos();
                        SetRecordSelfGo(czrsgo, mShowSelfList[i]);

                        czrsgo.go.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -80 * i);
                    }
                    else
                    {
                        SetRecordSelfGo(RecordSelfGoList[i], mShowSelfList[i]);
                        RecordSelfGoList[i].go.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -80 * i);
                    }
                }
                else
                {
                    if (RecordSelfGoList.Count > i) RecordSelfGoList[i].go.SetActive(false);
                }

            }

            mContent.sizeDelta = new Vector2(mContent.sizeDelta.x, 51 * mShowCount + 10);
        }
        #endregion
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


        private void SendSearch(int page)
        {
            curPageNum = page;

            // The end date is widened by 86399 seconds so the whole end day is included. For
            // example, an end day starting at second S is covered up to S + 86399.
            uint czpStartTime = Tool.GetSecondByDateTime(mStartTime.DateTime);
            uint czpEndTime = Tool.GetSecondByDateTime(mEndTime.DateTime) + 60 * 60 * 24 - 1;

            // The request type follows mCurType and asks for page curPageNum with six items. Any
            // other value of mCurType sends nothing.
            if (mCurType == 0)
            {
                var cmd = new REQ_cmd_peoplechecklist_req(mPlayerUnit.Pid, czpStartTime,
                   czpEndTime, (uint)curPageNum, 6);
                cmd.Send();
            }
            else if (mCurType == 1)
            {
                var cmd = new REQ_cmd_manualentryt_listreq(mPlayerUnit.Pid, czpStartTime,
                  czpEndTime, (uint)curPageNum, 6);
                cmd.Send();
            }

        }

        /// <summary>
        /// Page-control callback. It leaves mIsNeedRefPageView unset, so the page control is not
        /// rebuilt.
        /// </summary>
        public void OnPageClick(int page)
        {
            SendSearch(page);
        }


        private void OnTypeDropdownChanged(int arg0)
        {
            ChangeType(arg0);

        }

        private void ChangeType(int type)
        {
            Logger.Log($"ChangeType typr:{type},mCurType:{mCurType}");

            // Selecting the current type again leaves the shown rows and the page unchanged.
            if (mCurType == type)
            {
                Logger.Log($"ChangeType mCurType == type:{mCurType}");
                return;
            }

            mCurType = type;
            curPageNum = 1;

            // Hides the rows of both modes. Because a type change sends no request, the list stays
            // empty until the next search.
            RecordGoList.ForEach(rg => GameObjectTool.SetActiveSelf(rg.go, false));
            RecordSelfGoList.ForEach(rsg => GameObjectTool.SetActiveSelf(rsg.go, false));

            // Type 0 shows the chart button and the check title. Type 1 hides the chart button and
            // shows the self-entry title. Any other value changes neither.
            if (type == 0)
            {
                GameObjectTool.SetActiveSelf(ShowChartBt.gameObject, true);
                GameObjectTool.SetActiveSelf(mContentTitle, true);
                GameObjectTool.SetActiveSelf(mContentSelfTitle, false);
            }
            else if (type == 1)
            {
                GameObjectTool.SetActiveSelf(ShowChartBt.gameObject, false);
                GameObjectTool.SetActiveSelf(mContentTitle, false);
                GameObjectTool.SetActiveSelf(mContentSelfTitle, true);
            }
        }

        private void OnSearchButton()
        {
            SourceManager.Instance.PlayButtonAudio();
            // A new search starts at page 1 and asks the next reply to rebuild the page control.
            mIsNeedRefPageView = true;
            SendSearch(1);
        }


        //显示用户检查图表
        private void OnShowChartClick()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CHECKRECORDCHART_OPEN", mPlayerUnit);
        }

        private void OnInfoClick(int idx)
        {
            // idx is the row's slot, so it indexes the current page's list.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CHECKRECORDINFO_OPEN", mShowList[idx]);
        }

        private void OnInfoSelfClick(int idx)
        {
            // Same slot-to-item lookup for the self-entry list.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CHECKSELFRECORDINFO_OPEN", mShowSelfList[idx]);
        }
    }
}
