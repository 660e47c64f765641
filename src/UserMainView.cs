/*
 * Shows a paged list of users, six per page, and turns each row's buttons into server requests or
 * panel-open commands. SendReq, RefreshView and the find, refresh and pager handlers send a
 * people-list request built from the search box and curPageNum. RefreshList then redraws from
 * UserManager.ShowPlayerList and UserManager.PlayerCount, reusing rows kept in PlayerGoList.
 * mIsNeedRefPageView tells RefreshList to rebuild the pager once after a new query. Row clicks
 * look up the user by the row's slot index, and the check and train handlers run a chain of state
 * checks before marking the user working and sending an info request.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace MyopiaControl.Scripts
{
    public class UserMainView : BasePanelAdapter
    {
        /// <summary>
        /// Holds references to one list row's widgets. Copies of this struct point at the same UI
        /// objects, so SetPlayerGo can take a copy and still update the live row.
        /// </summary>
        struct PlayerGo
        {
            public GameObject go;
            public Text txName;
            public Text txPhone;
            public Text txTrainCount;
            public Button btChangePlan;
            public Button btChangeInfo;
            public Button btShowUpMap;
            public Button btShowLog;
            public Button btRecharge;
            public Button btCheck;
            public Button btTrain;

            public Image imgTrain;
            public Text txTrain;
        }

        GameObject ContentCeil;
        InputField Input;

        public static string PanelName => "PANEL_USERMAIN_VIEW";
        GameObject UIGo;

        GameObject ListRoot;
        public Button UserAddBt;
        public Button RefreshBtn;

        Button FindBt;
        /// <summary>
        /// One-based page number sent with every list request. It goes back to 1 on show, refresh
        /// and find, and OnPageClick sets it.
        /// </summary>
        int curPageNum = 1;
        string mFilter;
        PageSetView mPageSetView;
        /// <summary>
        /// Set whenever the query or total may have changed. The next RefreshList rebuilds the
        /// pager once and then clears it, so plain page changes keep the existing pager.
        /// </summary>
        bool mIsNeedRefPageView = false;

        /// <summary>
        /// Grows lazily up to six rows and is never shrunk; rows beyond the current page's user
        /// count are hidden instead.
        /// </summary>
        List<PlayerGo> PlayerGoList;

        public UserMainView()
        {
            this.panelType = EPanelType.Content;
            this.panelLevel = 1;

            SetPanelPrefabPath("UI/UserManager/UserMainPanel");
        }

        /// <summary>
        /// These five flags are set just before a request goes out, marking which action started
        /// it. InitClickMark clears all of them.
        /// </summary>
        public bool IsChangeInfoClick
        {
            get;
            set;
        }

        public bool IsChangePlanClick
        {
            get;
            set;
        }

        public bool IsTrainClick { get; set; }
        public bool IsCheckClick { get; set; }
        public bool IsRecordClick { get; set; }




        /// <summary>
        /// Resolves widgets by path under Root. It has to run before InitEvent, which attaches
        /// listeners to FindBt, UserAddBt and RefreshBtn. ContentCeil is the template that
        /// AddPlayerGos clones for each row.
        /// </summary>
        public override void Init()
        {
            UIGo = GameObjectTool.FindChildObj(Root, "WhiteBgImg");
            Input = GameObjectTool.GetChildUIScript<InputField>(Root, "WhiteBgImg/FindGo/Input");
            FindBt = GameObjectTool.GetChildUIScript<Button>(Root, "WhiteBgImg/FindGo/Input/FindBt");
            ContentCeil = GameObjectTool.FindChildObj(UIGo, "ContentCeil");
            ListRoot = GameObjectTool.FindChildObj(UIGo, "ToolContent");
            UserAddBt = GameObjectTool.GetChildUIScript<Button>(UIGo, "UserAddBt");
            RefreshBtn = GameObjectTool.GetChildUIScript<Button>(UIGo, "RefreshBtn");
            PlayerGoList = new List<PlayerGo>();
            mPageSetView = new PageSetView();
        }

        public override void InitEvent()
        {
            base.InitEvent();
            FindBt.onClick.AddListener(OnFindBtClick);
            UserAddBt.onClick.AddListener(OnUserAddBt);
            RefreshBtn.onClick.AddListener(OnRefreshBtnClick);
        }

        public void InitClickMark()
        {
            IsChangeInfoClick = false;
            IsChangePlanClick = false;
            IsTrainClick = false;
            IsCheckClick = false;
            IsRecordClick = false;
        }

        /// <summary>
        /// Rebuilds the pager and requests page 1 each time the panel opens, then clears any click
        /// flags left from an earlier visit.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            mIsNeedRefPageView = true;
            curPageNum = 1;
            SendReq();
            InitClickMark();
        }

        private void RefreshPageSetView()
        {
            // Page count at six users per page. For example, 13 users gives 13 / 6.0 = 2.17, which
            // rounds up to 3 pages; 12 gives 2; 0 gives 0.
            int maxPage = Mathf.CeilToInt(UserManager.PlayerCount / 6.0f);
            // OnPageClick is handed in as the callback, so picking a page sends a new request for
            // that page.
            mPageSetView.SetParams(new PageSetParame().Init(maxPage, OnPageClick, curPageNum, 0, 135));
            mPageSetView.ShowPanel(Transf, false, null);
            mIsNeedRefPageView = false;
        }

        /// <summary>
        /// Clones the template row into ListRoot, binds its seven buttons and appends it to
        /// PlayerGoList.
        /// </summary>
        private PlayerGo AddPlayerGos()
        {
            GameObject go = GameObjectTool.AddChild(ListRoot, ContentCeil);
            PlayerGo pg = new PlayerGo
            {
                go = go,
                txName = GameObjectTool.GetChildUIScript<Text>(go, "nameTx"),
                txPhone = GameObjectTool.GetChildUIScript<Text>(go, "PhoneTx"),
                txTrainCount = GameObjectTool.GetChildUIScript<Text>(go, "TrainCount"),
                btChangePlan = GameObjectTool.GetChildUIScript<Button>(go, "ChangeBt"),
                btChangeInfo = GameObjectTool.GetChildUIScript<Button>(go, "MessageChangeBt"),
                btShowUpMap = GameObjectTool.GetChildUIScript<Button>(go, "ViewBt"),
                btShowLog = GameObjectTool.GetChildUIScript<Button>(go, "TrainViewBt"),
                btRecharge = GameObjectTool.GetChildUIScript<Button>(go, "RechargeRMBBt"),
                btCheck = GameObjectTool.GetChildUIScript<Button>(go, "CheckBtn"),
                btTrain = GameObjectTool.GetChildUIScript<Button>(go, "StartTrainBt"),
                imgTrain = GameObjectTool.GetChildUIScript<Image>(go, "StartTrainBt"),
                txTrain = GameObjectTool.GetChildUIScript<Text>(go, "StartTrainBt/Text"),
            };
            // The slot index is captured once per row, and each lambda closes over it. A handler
            // reads UserManager.ShowPlayerList[idx] at click time, so a reused row acts on
            // whichever user currently fills that slot. The index matches the row's place in
            // PlayerGoList only while ListRoot holds nothing but these rows.
            int idx = ListRoot.transform.childCount - 1;
            pg.btChangePlan.onClick.AddListener(() =>
            {
                OnChangePlanClick(idx);
            });

            pg.btChangeInfo.onClick.AddListener(() =>
            {
                OnChangeInfoClick(idx);
            });

            pg.btShowUpMap.onClick.AddListener(() =>
            {
                OnShowUpMapClick(idx);
            });

            pg.btShowLog.onClick.AddListener(() =>
            {
                OnShowLogClick(idx);
            });

            pg.btRecharge.onClick.AddListener(() =>
            {
                OnRechargeClick(idx);
            });

            pg.btCheck.onClick.AddListener(() =>
            {
                OnCheckClick(idx);
            });

            pg.btTrain.onClick.AddListener(() =>
            {
                OnTrainClick(idx);
            });

            PlayerGoList.Add(pg);
            return pg;
        }

        private void SetPlayerGo(PlayerGo pg, PlayerUnit p)
        {
            pg.txName.text = p.Name;
            pg.txPhone.text = p.Telphone;
            Logger.Log($"SetPlayerGo p:{p.Pid},{p.Name},{p.Comtimees}/{p.TraiNnum}");
            // Shows completed over total training counts, for example 3 and 10 become "3/10".
            GameObjectTool.SetText(pg.txTrainCount, p.Comtimees.ToString() + "/" + p.TraiNnum.ToString());

            // 蓝牙数据准备
            var (isBounded, macStr) = TSingleton<BluetoothDataManager>.Instance.BoundBluetoothDeviceMac(p.Pid);

            Logger.Log($"p.IsTraining():{p.IsTraining()},p.SvrCheckState:{p.SvrCheckState}");
            // Uses the dimmed sprite when the user is training, checking, still in a break, or has
            // not started but has a bound device; otherwise it uses the normal button sprite.
            pg.imgTrain.sprite = (p.IsTraining() || p.SvrCheckState == 1 || p.NeedBreakTime() > 0 || ((p.SvrTrainState == 0) && isBounded)) ? ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Common/anniu_weidianliang", "png")) : ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Common/anniu", "png"));
            // Label priority: checking, then training, then continue training (SvrTrainState 1),
            // then bound device, then start training (SvrTrainState 0).
            if (p.SvrCheckState == 1)
            {
                pg.txTrain.text = "检查中";
            }
            else if (p.IsTraining())
            {
                pg.txTrain.text = "训练中";
            }
            else if (p.SvrTrainState == 1)
            {
                pg.txTrain.text = "继续训练";
            }
            else if (isBounded)
            {
                // OnTrainClick compares the row label against this exact string, so the two must
                // be changed together.
                pg.txTrain.text = "已绑定设备";
            }
            else if (p.SvrTrainState == 0)
            {
                pg.txTrain.text = "开始训练";
            }
            pg.go.SetActive(true);
        }

        /// <summary>
        /// Works like SendReq but keeps the current page, and it forces a pager rebuild.
        /// </summary>
        public void RefreshView()
        {
            mIsNeedRefPageView = true;
            mFilter = Input.text;
            new REQ_cmd_peoplelist_req(mFilter, (uint)curPageNum, 6).Send();
        }

        public void RefreshList()
        {
            if (mIsNeedRefPageView)
            {
                RefreshPageSetView();
            }

            int count = UserManager.ShowPlayerList.Count;
            // Always walks six slots. For example, with 4 users, slots 0 to 3 are filled, creating
            // rows only where missing, and slots 4 and 5 are hidden if they exist.
            for (int i = 0; i < 6; i++)
            {
                if (i < count)
                {
                    // Rows are only ever appended in index order, so a missing slot i always means
                    // PlayerGoList.Count equals i at this point.
                    if (PlayerGoList.Count < i + 1)
                    {
                        SetPlayerGo(AddPlayerGos(), UserManager.ShowPlayerList[i]);
                    }
                    else
                    {
                        SetPlayerGo(PlayerGoList[i], UserManager.ShowPlayerList[i]);
                    }
                }
                else
                {
                    if (PlayerGoList.Count > i)
                    {
                        PlayerGoList[i].go.SetActive(false);
                    }
                }
            }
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

        public void OnUserAddBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Opens the add-user panel with an empty parameter model (id 0, no data).
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERADDPARAME_OPEN", new UserParamViewMod(0, null));
        }

        public void OnRefreshBtnClick()
        {
            SourceManager.Instance.PlayButtonAudio();
            mIsNeedRefPageView = true;
            curPageNum = 1;
            SendReq();
        }

        private void SendReq()
        {
            // The filter is re-read from the search box on every request. The page size of 6 must
            // match RefreshList's six slots and the 6.0 divisor in RefreshPageSetView.
            mFilter = Input.text;
            new REQ_cmd_peoplelist_req(mFilter, (uint)curPageNum, 6).Send();
        }
        public void OnFindBtClick()
        {
            SourceManager.Instance.PlayButtonAudio();
            mIsNeedRefPageView = true;
            curPageNum = 1;
            SendReq();
        }

        /// <summary>
        /// Leaves mIsNeedRefPageView as it is, so changing pages does not rebuild the pager.
        /// </summary>
        public void OnPageClick(int page)
        {
            curPageNum = page;
            SendReq();
        }

        public void OnChangePlanClick(int idx)
        {
            SourceManager.Instance.PlayButtonAudio();
            IsChangePlanClick = true;
            // Sets the change-plan flag, then requests that user's training info by Pid.
            new REQ_cmd_peopletraininfo_req(UserManager.ShowPlayerList[idx].Pid).Send();
        }

        public void OnChangeInfoClick(int idx)
        {
            SourceManager.Instance.PlayButtonAudio();
            IsChangeInfoClick = true;
            new REQ_cmd_peopleinfo_req(UserManager.ShowPlayerList[idx].Pid).Send();
        }

        public void OnShowUpMapClick(int idx)
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_IMPROVELIST_OPEN", UserManager.ShowPlayerList[idx]);
        }

        public void OnShowLogClick(int idx)
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERRECORD_OPEN",
                new RecordeViewMod(UserManager.ShowPlayerList[idx], RecordeViewMod.PageNum.TrainPage));
        }

        public void OnRechargeClick(int idx)
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_RECHARGENUM_OPEN",
                  UserManager.ShowPlayerList[idx]);
        }

        /// <summary>
        /// Blocks the check if the cool-down days have not passed, or if a bound device is already
        /// busy. Otherwise it sets IsCheckClick and requests the user's info.
        /// </summary>
        public void OnCheckClick(int idx)
        {
            Logger.Log($"OnCheckClick idx:{idx}");
            SourceManager.Instance.PlayButtonAudio();

            PlayerUnit p = UserManager.ShowPlayerList[idx];
            // A positive CheckDays means a check is not allowed yet; the tip shows how many days
            // remain.
            if (p.CheckDays > 0)
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                    TipPanelParam.Get().Init("错误", $"请再过{p.CheckDays}天后进行检查", "退出", () => { }));
                return;
            }

            // 蓝牙数据准备
            uint userID = p.Pid;
            var (isBounded, macStr) = TSingleton<BluetoothDataManager>.Instance.BoundBluetoothDeviceMac(userID);
            if (isBounded)//已绑定
            {
                var data = TSingleton<BluetoothDataManager>.Instance.GetBluetoothConnectedData(macStr);
                // 设备存在数据标记
                bool v1 = TSingleton<BluetoothDataManager>.Instance.BluetoothDeviceIsWorking(userID);
                // The device counts as busy if it reports working or is at the GAME_CHOISE state.
                // The message depends only on whether the user is currently training.
                if (v1 || data.State == BLUETOOTH_DEVICE_STATE.GAME_CHOISE)
                {
                    var tipMsg = string.Empty;
                    // 正在训练中，请耐心等待训练完成再检查
                    if (p.IsTraining())
                    {
                        tipMsg = "当前正在训练中，请耐心等待训练完成再检查";
                    }
                    // 正在检查，请勿重复检查
                    else
                    {
                        tipMsg = "当前正在检查，请勿重复检查";
                    }
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                        TipPanelParam.Get().Init("错误", tipMsg, "退出", () => { return; }));
                    return;
                }

                // 获取检查参数记录
                if (SQSingleton<SubGameCheckDataManager>.Instance.HadCheckParam(userID))
                {
                    IsCheckClick = true;
                    new REQ_cmd_peopleinfo_req(userID).Send();
                }
                else
                {
                    p.SetToWorking(2);
                    IsCheckClick = true;
                    new REQ_cmd_peopleinfo_req(userID).Send();
                }
            }
            // 未绑定，无法发起获取检查参数记录请求，需自行设置
            else
            {
                p.SetToWorking(2);
                IsCheckClick = true;
                new REQ_cmd_peopleinfo_req(userID).Send();
            }
        }

        /// <summary>
        /// Checks run in a fixed order: already checking, already training, a bound device working
        /// while check parameters are stored, a bound-device label, no sessions left, and break
        /// time remaining. Only after all of them is the user marked working with SetToWorking(1)
        /// and the request branch chosen.
        /// </summary>
        public void OnTrainClick(int idx)
        {
            SourceManager.Instance.PlayButtonAudio();

            var p = UserManager.ShowPlayerList[idx];

            // 蓝牙数据准备
            uint userID = p.Pid;
            var (isBounded, macStr) = TSingleton<BluetoothDataManager>.Instance.BoundBluetoothDeviceMac(userID);

            // 正在检查
            if (p.SvrCheckState == 1)
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                       TipPanelParam.Get().Init("错误", "当前正在检查，请耐心等待检查完成", "退出", () => { return; }));
                return;
            }

            // 判断是否用户处于训练状态中
            if (p.IsTraining())// 已经在训练
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                        TipPanelParam.Get().Init("错误", "当前正在训练，请勿重复训练", "退出", () => { return; }));
                return;
            }

            // 获取检查参数记录
            if (SQSingleton<SubGameCheckDataManager>.Instance.HadCheckParam(userID))
            {
                if (
                    TSingleton<BluetoothDataManager>.Instance.BluetoothDeviceIsWorking(userID)
                    )
                {
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                        TipPanelParam.Get().Init("错误", "当前正在检查，请耐心等待检查完成", "退出",
                            () => { return; }));
                    return;
                }
            }
            // Relies on the label set in SetPlayerGo. It reads this text only when the user is not
            // checking, not training, SvrTrainState is not 1, and a device is bound.
            if (PlayerGoList[idx].txTrain.text == "已绑定设备")
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                        TipPanelParam.Get().Init("提示", "已绑定设备，请去控制界面操作！", "退出", () => { return; }));
                return;
            }

            // 训练次数
            if (p.TraiNnum <= 0)
            {
                var param = TipPanelParam.Get().Init("提示",
                 "训练次数不足，请添加训练次数！！", "确认", () =>
                 {
                     PanelEventsCenter.sNotifier.DispatchCmd("PANEL_RECHARGENUM_OPEN",
                  p);
                 });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                                             param);
                return;
            }

            // 检查训练间隔时间
            int remainMin = p.NeedBreakTime();
            if (remainMin > 0)
            {
                var param = TipPanelParam.Get().Init("温馨提示",
                 $"训练间隔时间剩余{remainMin}分钟。如需调整，请在用户信息中修改训练间隔时间。", "返回", () =>
                 {
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                                                param);
                return;
            }

            // The user is marked working before the branches below. Early returns after this
            // point, such as an empty plan, leave that mark in place.
            p.SetToWorking(1);
            // 已绑定
            if (isBounded)
            {
                // 已经存在训练计划并且游戏为未开始状态
                if (p.TrainPlan != null && p.TrainState == 0)
                {
                    // An empty plan shows a tip. Confirming it sets IsChangePlanClick and requests
                    // training info, leading to plan setup instead of training.
                    if (p.TrainPlan.Count == 0)
                    {
                        TipPanelParam tipPanelParam = TipPanelParam.Get().Init("提示",
                   "请先配置训练方案！！", "确认", () =>
                   {
                       IsChangePlanClick = true;
                       new REQ_cmd_peopletraininfo_req(userID).Send();
                   });
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                                                        tipPanelParam);
                        return;
                    }
                    IsTrainClick = true;
                    new REQ_cmd_peopleinfo_req(userID).Send();
                }
                // 已经存在训练计划， 并且 游戏为 已暂停状态
                else if (p.TrainPlan != null && p.CurTrain != null && p.TrainState == 1)
                {
                    // A paused session with a current train is resumed directly on the device by
                    // MAC. No info request is sent and IsTrainClick stays false.
                    new REQ_cmd_req_bt_running_state(macStr, RUNNING_STATE.RESUME).Send();//恢复设备训练
                }
                // 不存在训练 或者游戏为训练计划配置阶段
                else
                {
                    IsTrainClick = true;
                    p.SetToWorking(1);
                    new REQ_cmd_peopleinfo_req(userID).Send();
                }
            }
            // 未绑定
            else
            {
                IsTrainClick = true;
                p.SetToWorking(1);
                new REQ_cmd_peopleinfo_req(userID).Send();
            }
        }
    }
}
