/*
 * Shows a panel for searching and picking a person. The typed filter is sent as a paged
 * people-list request of three rows. MBindLogic passes each response back to RefreshList, which
 * fills up to three prebuilt rows and, after a new search, rebuilds the page selector. Page clicks
 * resend the same filter with the chosen page. Binding reads the pid of the first switched-on row,
 * checks the player's training count and plan, then hands the pid to the open-time callback and
 * closes the panel. OnShow clears the input, hides the list and drops earlier results each time
 * the panel appears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;




namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 绑定页面
    /// </summary>
    public class MBindView : BasePanelAdapter
    {
        private GameObject BindImg;
        private InputField Bindnput;
        private Text NoFindTx;
        private GameObject mHead;
        private GameObject UserContent;
        private GameObject UserChildImg;
        private Button BindBt, CloseBt , FindBt;

        /// <summary>
        /// Holds the filter from the last search, which page requests reuse so paging stays on the
        /// same query.
        /// </summary>
        private string mFilter = null;
        private PageSetView mPageSetView = null;
        /// <summary>
        /// Set when the find button is pressed, so only the first response after it rebuilds the
        /// page selector. Page clicks leave it false.
        /// </summary>
        private bool mIsNeedRefPageView = false;
        /// <summary>
        /// One-based page number, reset to 1 on each new search.
        /// </summary>
        private int curPageNum = 1;
        /// <summary>
        /// Rows per page. It is both the requested page size and the number of row objects under
        /// UserContent that RefreshList walks.
        /// </summary>
        const int PAGE_ROW = 3;

        private List<Model_cmd_peoplelist_sucItem> mShowList = null;
        private BindViewParam mParam = null;
       

        public static string PanelName
        {
            get
            {
                return "PANEL_CONTROLBIND_VIEW";
            }
        }

        public MBindView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/ControlUI/BindPanel");
        }

        public override void Init()
        {
            BindImg = GameObjectTool.FindChildObj(Root, "BindImg");
            Bindnput = GameObjectTool.GetChildUIScript<InputField>(BindImg, "Bindnput");
            NoFindTx = GameObjectTool.GetChildUIScript<Text>(BindImg, "NoFindTx");
            mHead = GameObjectTool.FindChildObj(BindImg, "HeadImg");
            UserContent = GameObjectTool.FindChildObj(BindImg, "UserContent");
            UserChildImg = GameObjectTool.FindChildObj(UserContent, "UserChildImg");
            FindBt = GameObjectTool.GetChildUIScript<Button>(BindImg, "Bindnput/FindBt"); 
            BindBt = GameObjectTool.GetChildUIScript<Button>(BindImg, "BindBt");
            CloseBt = GameObjectTool.GetChildUIScript<Button>(BindImg, "CloseBt");

            NoFindTx.gameObject.SetActive(false);
            
            mPageSetView = new PageSetView();
        }

        public override void InitEvent()
        {
            base.InitEvent();
            FindBt.onClick.AddListener(OnFindBtClick);
            BindBt.onClick.AddListener(OnBindBt);
            CloseBt.onClick.AddListener(OnCloseBt);
        }

        public override void OnHide()
        {
            base.OnHide();
        }


        public override void OnShow()
        {
            base.OnShow();
            if (m_params != null)
            {
                mParam = m_params as BindViewParam;
            }
            else
            {
                mParam = null;
            }
            Bindnput.text = "";
            NoFindTx.gameObject.SetActive(false);
            mHead.SetActive(false);
            UserContent.SetActive(false);
            mShowList = null;
        }

        private void RefreshPageSetView(int pCount)
        {
            // Pages are rounded up: 7 matches give CeilToInt(7 / 3f) = 3 pages, and 0 matches give
            // 0 pages.
            int pageNum = Mathf.CeilToInt(pCount / (float)PAGE_ROW);
            mPageSetView.SetParams<PageSetParame>(new PageSetParame().Init(
                pageNum,
                OnPageClick,
                curPageNum,
                21f,
                320f));
            mPageSetView.ShowPanel(Transf, false);
            mPageSetView.HideInputField();
            // Cleared so that later page responses don't rebuild the selector.
            mIsNeedRefPageView = false;
        }

        private void SetPlayerGo(GameObject go, Model_cmd_peoplelist_sucItem it)
        {
            GameObjectTool.GetChildUIScript<Text>(go, "name").text = it.realname;
            GameObjectTool.GetChildUIScript<Text>(go, "telephone").text = it.telphone;
            go.SetActive(true);
        }

        public void RefreshList(Model_cmd_peoplelist_over mod)
        {
            mShowList = mod.itemList;
            // totalnum drives the page count and which parts are visible, while itemList supplies
            // the rows shown for this page.
            int totalNum = (int)mod.totalnum;
            if (mIsNeedRefPageView)
            {
                RefreshPageSetView(totalNum);
            }

            NoFindTx.gameObject.SetActive(totalNum == 0);
            mHead.SetActive(totalNum > 0);
            UserContent.SetActive(totalNum > 0);
            if (totalNum == 0)
            {
                return;
            }
            int conut = mShowList.Count;
            GameObject go = null;
            
            for (int i = 0; i < PAGE_ROW; ++i)
            {
                // Expects UserContent to have at least PAGE_ROW child rows. Rows past the returned
                // items are hidden so entries from a previous page don't linger.
                go = UserContent.transform.GetChild(i).gameObject;
                if (i < conut)
                {
                    SetPlayerGo(go,mShowList[i]);
                    if (i == 0)
                    {
                        // The first row is pre-selected, so GetBindPid has a chosen row right
                        // after a refresh.
                        GameObjectTool.GetChildUIScript<Toggle>(go, "Tg").isOn = true;
                    } 
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }

        public override void OnDestroy()
        {

        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public void OnBindBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // The pid comes from the selected row. That player must already be in UserManager,
            // which MBindLogic fills from each non-empty list response.
            uint pid = GetBindPid();
            PlayerUnit player = UserManager.GetPlayerUnit(pid);
            if(player == null)
            {
                Logger.LogError(string.Format("OnBindBt Error pid:{0},but player==null", pid));
                return;
            }
            // With no training count left, a tip opens whose confirm action dispatches the
            // recharge panel for this player, and no bind happens.
            if(player.TraiNnum <= 0)
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "训练次数不足，请先添加训练次数！！", "确认", () =>
                {
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_RECHARGENUM_OPEN", player);
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",param);
                return;
            }
            // Without a loaded training plan, a training-info request is sent for the player, and
            // Bind is not called on this path.
            if(player.TrainPlan == null)
            {
                new REQ_cmd_peopletraininfo_req(player.Pid).Send();
            }
            else
            {
                Bind(pid);
            }
        }

        public void Bind(uint pid)
        {
            // Does nothing when no callback was given on open or the pid is 0, so the panel stays
            // open.
            if(mParam!=null && mParam.CallBack!=null && pid > 0)
            {
                mParam.CallBack(pid);
                UIPanelManager.HidePanel(this,true);
            }
        }

        private void OnCloseBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
        }

        public void OnFindBtClick()
        {
            SourceManager.Instance.PlayButtonAudio();
            mIsNeedRefPageView = true;
            mFilter = Bindnput.text;
            // Blank or whitespace-only input shows a tip and sends no request.
            if(mFilter == "" || string.IsNullOrWhiteSpace(mFilter))
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "搜索内容不能为空！！", "确认", () => { });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                return;
            }
            curPageNum = 1; 
            // Each new search asks for page 1 with PAGE_ROW rows.
            new REQ_cmd_peoplelist_req(mFilter, 1, PAGE_ROW).Send();
        }

        public void OnPageClick(int page)
        {
            curPageNum =  page;
            new REQ_cmd_peoplelist_req(mFilter, (uint)curPageNum, PAGE_ROW).Send();
        }

        public uint GetBindPid()
        {
            // GetComponentsInChildren without includeInactive skips inactive objects, so toggles
            // on hidden rows are not counted.
            Toggle[] tgs = UserContent?.transform.GetComponentsInChildren<Toggle>();
            if (tgs == null || mShowList == null)
            {
                return 0;
            }
            // When no toggle is on, the first row is used.
            int idx = 0;
            for (int i = 0; i < tgs.Length; i++)
            {
                if (tgs[i].isOn == true)
                {
                    idx = i;
                    break;
                }
            }
            // The toggle's position is used as an index into the current page's items. An index
            // past the end of the list yields 0.
            if (mShowList.Count > idx)
            {
                Model_cmd_peoplelist_sucItem model = mShowList[idx];
                if(model !=null )
                {
                    return model.peopleid;
                }
                else
                {
                    Logger.LogError(string.Format("GetBindPid idx:{0},model==null,mShowList.Count:{1}", idx, mShowList.Count));
                    return 0;
                }
            }
            return 0;
        }
    }

    public class BindViewParam
    {
        /// <summary>
        /// Receives the chosen pid. The setter is private, so the callback is fixed once the param
        /// is built.
        /// </summary>
        public Action<uint> CallBack { get; private set; }

        public BindViewParam(Action<uint> callBack)
        {
            CallBack = callBack;
        }
    }
}
