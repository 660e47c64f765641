/*
 * Drives one cell of the control list, bound to one connected Bluetooth device record. OnShow
 * reads the device data, the optional PlayerUnit and the panel parameters from the
 * ControlItemParam, then RefrshView picks which child group to show. StateingGo is shown when the
 * device's Pid resolves to a player, and StateOffGo, with its update bar, when it does not. Update
 * polls either the player's training progress or the device's update progress on each call. The
 * button handlers check device and player state, then either open tips and other panels through
 * PanelEventsCenter or send running-state, start and end requests. The bind and unbind paths
 * change the Pid on both the local device data and BluetoothDataManager, then call RefrshView
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;
namespace MyopiaControl.Scripts
{
    public class MControlItemView: ComponentPanel
    {
        public Image WorkStateingImg;
        public Text WorkStateingTx;
        public Text ToolNameTx;

        private Text AlikeEyeTx;
        private Text SliderValueTx;



        public Button ChangeSizeBt;

        private Button AddUserBt;
        private Text UserName;

        private Button PlayChangeBt;
        private Image PlayChangeBtIcon;

        private Button PauseBt;


        /// <summary>
        /// Shown only when no player is bound to the device; it holds AddUserBt and the UpdateGo
        /// progress group.
        /// </summary>
        private GameObject StateOffGo;

        private GameObject UpdateGo;
        private Slider UpdateSlider;

        /// <summary>
        /// Shown only when a player is bound; it holds the user name, the check label, the training
        /// group and the play and pause buttons.
        /// </summary>
        private GameObject StateingGo;
        private GameObject TrainGo;
        private Text CheckText;

        private Slider slider;

        /// <summary>
        /// Set in OnShow from the ControlItemParam. mPlayer is UIParame.Param when that is a
        /// PlayerUnit and null otherwise, and it is read only by OnAddUserBt to try binding that
        /// player directly.
        /// </summary>
        private ControlBaseParame mUIParame;
        private PlayerUnit mPlayer;
        /// <summary>
        /// The device record this cell shows. Most handlers read its Mac, Pid and State, and
        /// BindPlayer and the end-training confirm write its Pid.
        /// </summary>
        private BluetoothConnectedDeviceData mConnectedData;
        public MControlItemView()
        {
            // The prefab path is set in the constructor, before Init runs and looks up children
            // under Root.
            this.SetPanelPrefabPath("UI/ControlUI/ControlCell");
        }

        public override void Init()
        {
            base.Init();
            // Children are found by name. StateOffGo and StateingGo must be found before the
            // lookups that search inside them, so the order of these lines matters.
            WorkStateingImg = GameObjectTool.GetChildUIScript<Image>(Root, "WorkStateingImg");
            WorkStateingTx = GameObjectTool.GetChildUIScript<Text>(Root, "WorkStateingTx");
            ToolNameTx = GameObjectTool.GetChildUIScript<Text>(Root, "ToolNameTx");

            ChangeSizeBt = GameObjectTool.GetChildUIScript<Button>(Root, "ChangeSizeBt");

            StateOffGo = GameObjectTool.FindChildObj(Root, "StateOffGo");
            AddUserBt = GameObjectTool.GetChildUIScript<Button>(StateOffGo, "AddUserBt");


            this.UpdateGo = GameObjectTool.FindChildObj(this.StateOffGo, "UpdateGo");
            // The slider path is resolved from StateOffGo, so UpdateSlider must sit under UpdateGo
            // inside that group.
            this.UpdateSlider = GameObjectTool.GetChildUIScript<Slider>(this.StateOffGo, "UpdateGo/Slider");

            StateingGo = GameObjectTool.FindChildObj(Root, "StateingGo");
            UserName = GameObjectTool.GetChildUIScript<Text>(StateingGo, "UserName");

            TrainGo = GameObjectTool.FindChildObj(StateingGo, "TrainGo");

            CheckText = GameObjectTool.GetChildUIScript<Text>(StateingGo, "CheckText");
            AlikeEyeTx = GameObjectTool.GetChildUIScript<Text>(StateingGo, "TrainGo/AlikeEyeTx");
            SliderValueTx = GameObjectTool.GetChildUIScript<Text>(StateingGo, "TrainGo/AlikeEyeTx/SliderValueTx");

            PlayChangeBt = GameObjectTool.GetChildUIScript<Button>(StateingGo, "PlayChangeBt");
            // This is the play button's own Image. RefrshView swaps its sprite to switch between
            // the working and pause pictures.
            PlayChangeBtIcon = PlayChangeBt.GetComponent<Image>();
            PauseBt = GameObjectTool.GetChildUIScript<Button>(StateingGo, "PauseBt");

            slider = GameObjectTool.GetChildUIScript<Slider>(StateingGo, "TrainGo/Slider");
        }

        public override void InitEvent()
        {
            base.InitEvent();

            ChangeSizeBt.onClick.AddListener(OnChangeSizeBt);
            AddUserBt.onClick.AddListener(OnAddUserBt);

            PlayChangeBt.onClick.AddListener(OnPlayChangeBt);
            PauseBt.onClick.AddListener(OnPauseBt);
        }

        public override void OnShow()
        {
            base.OnShow();
            // m_params must be a ControlItemParam with BD and UIParame set. The as cast yields
            // null for any other type, and the next line then throws.
            MControlMainView.ControlItemParam param = m_params as MControlMainView.ControlItemParam;
            mConnectedData = param.BD;
            // mPlayer stays null when UIParame.Param is null or is not a PlayerUnit, because the
            // as cast returns null.
            mPlayer = param.UIParame.Param == null ? null : param.UIParame.Param as PlayerUnit;
            mUIParame = param.UIParame;
            RefrshView();
        }

        /// <summary>
        /// Rebuilds the cell from mConnectedData and the player found by its Pid. The player is
        /// read fresh from UserManager rather than from mPlayer, so a Pid change made by BindPlayer
        /// or by unbinding shows up here. Besides drawing, it has side effects: in the training
        /// branch it can reset the player's TrainState and send an up-param request, and it calls
        /// SetMac on any player it finds.
        /// </summary>
        private void RefrshView()
        {
            WorkStateingImg.sprite = ResTool.LoadNoInstantiate<Sprite>(GetStateIconPath(mConnectedData.State));
            GameObjectTool.SetText(WorkStateingTx, BluetoothUtil.GetBluetoothStateLanguage(mConnectedData.State));
            GameObjectTool.SetText(ToolNameTx, BluetoothDataManager.Instance.GetBluetoothDeviceName(mConnectedData.Mac));

            Logger.Log("mConnectedData:" + mConnectedData.Tostring());
            // A Pid that UserManager does not know gives null, and the cell falls back to the
            // StateOffGo group.
            PlayerUnit player = UserManager.GetPlayerUnit(mConnectedData.Pid);
            bool hadPlayer = player != null;
            GameObjectTool.SetActiveSelf(StateingGo, hadPlayer);
            GameObjectTool.SetActiveSelf(StateOffGo, !hadPlayer);
            if (hadPlayer)
            {
                // ToWorking equal to 2 takes the check layout: the game name goes in CheckText and
                // the training group is hidden.
                if (player.ToWorking == 2)
                {
                    var checkparam = SubGameDataManager.Instance.GetCurTrainingUseBTParam(mConnectedData.Mac);
                    if (checkparam != null)
                    {
                        GameObjectTool.SetText(CheckText, SubGameConfig.GetGameTypeName((GAME_TYPE_ENUM)(checkparam.GameType)));
                    }
                    else
                    {
                        // With no current parameters, the check label falls back to a fixed text.
                        // The similar branch below clears the label instead.
                        GameObjectTool.SetText(CheckText, "未开始");
                    }
                    GameObjectTool.SetActiveSelf(CheckText.gameObject, true);
                    GameObjectTool.SetActiveSelf(TrainGo, false);

                    //按钮状态 --检查状态
                    if (mConnectedData.State == BLUETOOTH_DEVICE_STATE.GAME_PAUSE)
                    {
                        // GetPlayChangeBtIconPath maps index 1 to the working picture and index 2
                        // to the pause picture. A paused device therefore shows the working icon,
                        // a working one shows the pause icon, and index 0 shows the working icon.
                        PlayChangeBtIcon.sprite = ResTool.LoadNoInstantiate<Sprite>(GetPlayChangeBtIconPath(1));
                    }
                    else if (mConnectedData.IsWorking())
                    {
                        PlayChangeBtIcon.sprite = ResTool.LoadNoInstantiate<Sprite>(GetPlayChangeBtIconPath(2));
                    }
                    else
                    {
                        PlayChangeBtIcon.sprite = ResTool.LoadNoInstantiate<Sprite>(GetPlayChangeBtIconPath(0));
                    }
                }
                else
                {
                    // Even when ToWorking is not 2, a device that BluetoothDataManager reports as
                    // checking for this Pid still gets the check layout.
                    if (BluetoothDataManager.Instance.BluetoothDeviceIsChecking(mConnectedData.Pid))
                    {
                        var checkparam = SubGameDataManager.Instance.GetCurTrainingUseBTParam(mConnectedData.Mac);
                        if (checkparam != null)
                        {
                            GameObjectTool.SetText(CheckText, SubGameConfig.GetGameTypeName((GAME_TYPE_ENUM)(checkparam.GameType)));
                        }
                        else
                        {
                            GameObjectTool.SetText(CheckText, "");
                        }
                        GameObjectTool.SetActiveSelf(CheckText.gameObject, true);
                        GameObjectTool.SetActiveSelf(TrainGo, false);

                        //按钮状态
                        if (mConnectedData.State == BLUETOOTH_DEVICE_STATE.GAME_PAUSE)
                        {
                            PlayChangeBtIcon.sprite = ResTool.LoadNoInstantiate<Sprite>(GetPlayChangeBtIconPath(1));
                        }
                        else
                        {
                            // Here any state other than GAME_PAUSE shows the pause picture. The
                            // branch above shows the working picture when the device is not
                            // working.
                            PlayChangeBtIcon.sprite = ResTool.LoadNoInstantiate<Sprite>(GetPlayChangeBtIconPath(2));
                        }
                    }
                    else
                    {
                        GameObjectTool.SetActiveSelf(CheckText.gameObject, false);
                        GameObjectTool.SetActiveSelf(TrainGo, true);

                        //按钮状态 --训练状态
                        SubGameSysTrainingBaseData sys = mConnectedData.SysData as SubGameSysTrainingBaseData;
                        // CostTime from the training system data is passed on as the progress
                        // value; without that data it is 0.
                        uint prossent = (uint)(sys != null ? sys.CostTime : 0);
                        if (mConnectedData.State == BLUETOOTH_DEVICE_STATE.GAME_PLAYING && player.TrainState == 0)
                        {
                            // The device already reports playing but the player still has
                            // TrainState 0, so the player is moved to state 2 with a code built
                            // from game type and id. For example, GameType 1 and GameId 2 give
                            // (1+1)*10+(2+1) = 23. The device is then sent the player's pupillary
                            // and jaw distances as ushort values.
                            player.ReSetTrainState(2, (mConnectedData.GameType + 1) * 10 + (mConnectedData.GameId + 1), prossent);

                            var req = new REQ_cmd_req_bt_up_param(mConnectedData.Mac, (ushort)player.Pupillarydis, (ushort)player.Jawdis);
                            req.Send();
                        }
                        else if (mConnectedData.State == BLUETOOTH_DEVICE_STATE.GAME_PAUSE && player.TrainState == 0)
                        {
                            // A paused device with TrainState 0 moves the player to state 1 with
                            // the same code and progress, and sends nothing.
                            player.ReSetTrainState(1, (mConnectedData.GameType + 1) * 10 + (mConnectedData.GameId + 1), prossent);
                        }
                        // The icon follows TrainState after any reset above. For example, a player
                        // just moved to state 2 gets the pause picture, while 0 or 1 gives the
                        // working picture.
                        PlayChangeBtIcon.sprite = ResTool.LoadNoInstantiate<Sprite>(GetPlayChangeBtIconPath(player.TrainState));

                        if (player.CurTrain == null)
                        {
                            // With no current train, the label uses the first train that
                            // FindCurFirstTrain returns, or empty text if there is none.
                            TrainParamUnit train = player.FindCurFirstTrain();
                            if (train != null)
                            {
                                GameObjectTool.SetText(AlikeEyeTx, train.GetTrainKindName());
                            }
                            else
                            {
                                GameObjectTool.SetText(AlikeEyeTx, "");
                            }
                        }
                        else
                        {
                            GameObjectTool.SetText(AlikeEyeTx, player.CurTrain.GetTrainKindName());
                        }
                    }

                }


                // Each refresh with a bound player writes the device Mac onto the player, so the
                // player side of the binding matches the device side.
                player.SetMac(mConnectedData.Mac);
                GameObjectTool.SetText(UserName, player.Name);


            }
            else
            {
                if (mConnectedData.State == BLUETOOTH_DEVICE_STATE.GAME_UPDATE)
                {
                    GameObjectTool.SetActiveSelf(UpdateGo, true);
                    // The update bar restarts at 0 here. Update then moves it forward from
                    // GetUpdateProgress.
                    UpdateSlider.value = 0;
                }
                else
                {
                    GameObjectTool.SetActiveSelf(UpdateGo, false);
                }
            }

        }
        /// <summary>
        /// For a bound player with IsHaveCheck false, sets the slider from GetCurTrainPec, a
        /// percentage (for example 45 becomes 0.45), and writes the time left after a leading
        /// approximate sign. For an unbound device in GAME_UPDATE, copies the manager's update
        /// progress into UpdateSlider; in any other case nothing changes.
        /// </summary>
        public void Update()
        {
            PlayerUnit m_player = UserManager.GetPlayerUnit(mConnectedData.Pid);
            if (m_player != null)
            {
                if (!m_player.IsHaveCheck())
                {
                    int curTrainProgress = m_player.GetCurTrainPec();
                    SliderValueTx.text = "≈" + m_player.GetCurTrainedTimeLeftStr();
                    slider.value = curTrainProgress / 100f;

                }
            }
            else
            {
                if (mConnectedData.State == BLUETOOTH_DEVICE_STATE.GAME_UPDATE)
                {
                    UpdateSlider.value = BluetoothDataManager.Instance.GetUpdateProgress(mConnectedData.Mac);
                }
            }
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public void OnChangeSizeBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // An idle device opens the train time panel only when it has a player and is in
            // GAME_CHOISE; every other idle case gets a wait tip.
            if (mConnectedData != null && !mConnectedData.IsWorking())
            {
                if (mConnectedData.HadPlayerUnit() && mConnectedData.State == BLUETOOTH_DEVICE_STATE.GAME_CHOISE)
                { //如果设备是 已绑定 并且当前是选择检查或者训练
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TRAIN_TIME_OPEN, mConnectedData);
                }
                else
                {
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, TipPanelParam.Get().Init("提示", "设备准备中，请稍后", "确定", () =>
                    {
                    }));

                }
            }
            else
            {
                // A working device opens the training panel once SysData is set and shows a wait
                // tip while it is not. With no player, it shows a tip whose confirm opens the bind
                // panel.
                if (mConnectedData.HadPlayerUnit())
                {
                    if (mConnectedData.SysData != null)
                    {
                        PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TRAINING_OPEN, mConnectedData);
                    }
                    else
                    {
                        PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, TipPanelParam.Get().Init("提示", "参数正在设置中，请稍后", "确定", () =>
                        {
                        }));
                    }
                }
                else
                {
                    TipPanelParam param = TipPanelParam.Get().Init("提示", "请先添加训练用户", "确定", () =>
                    {
                        PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_CONTROLBIND_OPEN, null);
                    });
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
                }
            }
        }

        void OnAddUserBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // The checks run in a fixed order. A device still at CONNECTED or in GAME_UPDATE gets
            // a wait tip, a device that already has a player is refused, and only then does
            // binding go ahead.
            if (mConnectedData != null && mConnectedData.State == BLUETOOTH_DEVICE_STATE.CONNECTED)
            {
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, TipPanelParam.Get().Init("提示", "设备准备中，请稍后", "确定", () =>
                {
                }));
                return;
            }
            if (mConnectedData != null && mConnectedData.State == BLUETOOTH_DEVICE_STATE.GAME_UPDATE)
            {
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, TipPanelParam.Get().Init("提示", "设备更新中，请稍后", "确定", () =>
                {
                }));
                return;
            }

            if (mConnectedData.HadPlayerUnit())
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "已添加用户，请勿重复添加", "确定", () =>
                {
                });
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
                return;
            }

            // If the cell was shown with a player, BoundBluetoothDeviceMac is asked about that
            // Pid, and when Item1 is false the player is bound at once without the bind panel.
            // Otherwise the bind panel opens with BindPlayer as its callback, so the chosen Pid
            // comes back through that method.
            if (mPlayer != null)
            {
                var res = BluetoothDataManager.Instance.BoundBluetoothDeviceMac(mPlayer.Pid);
                if (res.Item1 == false)
                {
                    BindPlayer(mPlayer.Pid);
                    return;
                }
            }
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_CONTROLBIND_OPEN,
                                                     new BindViewParam(BindPlayer));
        }

        //训练人绑定
        private void BindPlayer(uint pid)
        {
            // Writes the Pid into the local device data and into BluetoothDataManager by Mac, and
            // links the player to the Mac when the player exists. It then redraws, so the cell
            // switches to the bound layout.
            mConnectedData.SetPid(pid);
            BluetoothDataManager.Instance.UpdateConnectedDeviceDataPid(mConnectedData.Mac, pid);
            PlayerUnit player = UserManager.GetPlayerUnit(pid);
            if (player != null)
            {
                player.SetMac(mConnectedData.Mac);
            }
            RefrshView();
        }

        //开始/暂停
        void OnPlayChangeBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            if (mConnectedData == null)
            {
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, TipPanelParam.Get().Init("提示", "设备运行异常，请退出APP重新运行", "确定", () =>
                 {
                     GameControl.Instance.AppQuit();
                 }));
                Logger.LogError("OnPlayChangeBt mConnectedData == null return");
                return;
            }

            // The device counts as disconnected when the manager has no data for its Mac, or when
            // the Bluetooth layer reports that Mac as not connected.
            bool hadDisConnected2 = false;
            if (BluetoothDataManager.Instance.GetBluetoothConnectedData(mConnectedData.Mac) == null)
            {
                hadDisConnected2 = true;
            }
            else
            {
                if (!Bluetooth.Instance.IsConnected(mConnectedData.Mac))
                {
                    hadDisConnected2 = true;
                }
                else
                {
                    hadDisConnected2 = false;
                }
            }

            Logger.Log(string.Format("OnPlayChangeBt mac:{0}, noConnectedDevice:{1}", mConnectedData.Mac, hadDisConnected2));
            if (hadDisConnected2) //设备已断开连接
            {
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, TipPanelParam.Get().Init("提示", "蓝牙设备断开链接，请确保设备运行正常", "确定", () =>
                {
                    // Confirming the disconnect tip disconnects the Mac and drops its connected
                    // data, so the manager no longer lists this device.
                    Bluetooth.Instance.Disconnect(mConnectedData.Mac);
                    BluetoothDataManager.Instance.RemoveBluetoothConnectedData(mConnectedData.Mac);
                }));
                return;
            }

            if (mConnectedData != null && mConnectedData.State == BLUETOOTH_DEVICE_STATE.CONNECTED)
            {
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, TipPanelParam.Get().Init("提示", "设备准备中，请稍后", "确定", () =>
                {
                }));
                return;
            }

            // The player is looked up by Pid again, so an unbind done elsewhere is caught here
            // with a warning tip.
            PlayerUnit player = UserManager.GetPlayerUnit(mConnectedData.Pid);
            if (player == null)
            {
                TipPanelParam param = TipPanelParam.Get().Init("警告", "请确认训练用户是否正确", "确认", () =>
                {
                });
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
                return;

            }

            //正在筛查
            if (BluetoothDataManager.Instance.BluetoothDeviceIsChecking(mConnectedData.Pid))
            {
                //如果是播放检查中按下暂停
                if (mConnectedData.State == BLUETOOTH_DEVICE_STATE.GAME_PAUSE)
                {
                    // While the device is checking, the button toggles: a paused device is sent
                    // RESUME and any other state is sent PAUSE.
                    var req = new REQ_cmd_req_bt_running_state(mConnectedData.Mac, RUNNING_STATE.RESUME);
                    req.Send();
                }
                else
                {
                    var req = new REQ_cmd_req_bt_running_state(mConnectedData.Mac, RUNNING_STATE.PAUSE);
                    req.Send();
                }

            }
            else
            {
                // With ToWorking 2 and no check running, BeginCheck starts when the player has a
                // check; otherwise the check choice panel opens.
                if (player.ToWorking == 2)
                {
                    if (player.IsHaveCheck())
                    {
                        SubGame.Instance.BeginCheck(mConnectedData.Mac, mConnectedData.Pid);
                    }
                    else
                    {
                        PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_CHECK_CHOISE_OPEN, player);
                    }
                }
                else
                {
                    // TrainState 0 starts a new training, but only after the train count is above
                    // 0 and a non-empty train plan exists. Each failed check shows a tip whose
                    // confirm opens the recharge panel or the add-project panel.
                    if (player.TrainState == 0)
                    {
                        if (player.TraiNnum <= 0)
                        {
                            TipPanelParam param = TipPanelParam.Get().Init("提示", "训练次数不足，请添加训练次数！！", "确认", () =>
                            {
                                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_RECHARGENUM_OPEN, player);
                            });
                            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
                            return;
                        }

                        if (player.TrainPlan == null || player.TrainPlan.Count == 0)
                        {
                            Logger.LogError("该用户没有训练项目，请添加");
                            TipPanelParam param = TipPanelParam.Get().Init("提示", "该用户暂无训练项目，请前往添加", "确认", () =>
                            {
                                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_ADDPROJECT_OPEN, new UserAddProjectViewMod(player, true));
                            });
                            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
                            return;
                        }
                        // The start request is sent with the Pid and Mac; this handler does not
                        // change the cell itself.
                        var req = new REQ_cmd_peoplestarttrain_req(mConnectedData.Pid, mConnectedData.Mac);
                        req.Send();
                    }
                    else if (player.TrainState == 1)
                    {
                        //继续训练
                        var req = new REQ_cmd_req_bt_running_state(mConnectedData.Mac, RUNNING_STATE.RESUME);
                        // TrainState 1 resumes at once. Any other value, such as 2 after a playing
                        // reset in RefrshView, asks for confirmation before sending PAUSE.
                        req.Send();
                    }
                    else
                    {
                        //暂停仪器工作
                        TipPanelParam param = TipPanelParam.Get().Init("操作", "确认要暂停仪器工作吗？", "确认", "取消", () =>
                        {
                            var req = new REQ_cmd_req_bt_running_state(mConnectedData.Mac, RUNNING_STATE.PAUSE);
                            req.Send();
                        }, () =>
                        {
                            //点击取消
                        });
                        PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
                    }
                }
            }

        }
        void OnPauseBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // With no player for the Pid, the handler only redraws, and the cell then shows the
            // unbound layout.
            PlayerUnit player = UserManager.GetPlayerUnit(mConnectedData.Pid);
            if (player == null)
            {
                Logger.Log_Red(string.Format("可能存在连续点击的情况。mConnectedData.Pid:{0},PlayerUnit==null", mConnectedData.Pid));
                //当前设备的 训练用户 为 Null
                RefrshView();
                return;
            }

            if (player != null)
            {
                Logger.Log(string.Format("OnPauseBt p:{0},{1}", player, player.SvrCheckState));
            }
            // SvrCheckState 1 ends the check by Pid after confirmation; the training checks below
            // are skipped.
            if (player.SvrCheckState == 1)
            {
                TipPanelParam param = TipPanelParam.Get().Init("操作", "确认要结束当前检查吗？", "确认", "取消", () =>
                {
                    var req = new REQ_cmd_peoplecheckend_req(player.Pid);
                    req.Send();
                }, () =>
                {
                    //点击取消
                });
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
            }
            else
            {
                if (player.TrainState == 0)
                {
                    TipPanelParam param = TipPanelParam.Get().Init("操作", "确认要结束当前训练吗？", "确认", "取消", () =>
                    {
                        // With TrainState 0, ending is done locally. After confirmation, and only
                        // if the manager still has data for this Mac, the Pid is cleared to 0 in
                        // the manager and in the local data and the player's Mac is emptied. The
                        // cell then redraws as unbound.
                        if (BluetoothDataManager.Instance.GetBluetoothConnectedData(mConnectedData.Mac) != null)
                        {
                            //将设备上的人解绑
                            BluetoothDataManager.Instance.UpdateConnectedDeviceDataPid(mConnectedData.Mac, 0);//设备上人解绑
                            player.SetMac("");//人身上的设备解绑
                            mConnectedData.SetPid(0);

                            RefrshView();
                        }

                    }, () =>
                   {
                       //点击取消
                   });
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
                }
                else
                {
                    TipPanelParam param = TipPanelParam.Get().Init("操作", "确认要结束训练吗？", "确认", "取消", () =>
                    {
                        // For any non-zero TrainState, the end-training request is sent with Pid,
                        // Mac and a value of 1 after confirmation.
                        var req = new REQ_cmd_peopleendtrain_req(mConnectedData.Pid, mConnectedData.Mac, 1);
                        req.Send();
                    }, () =>
                    {
                        //点击取消
                    });

                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);


                }
            }

        }

        /// <summary>
        /// Maps a device state to one of three status icons. GAME_PAUSE and GAME_UPDATE share one
        /// icon, DISCONNECTED_WHILE has its own, and every other state, including unlisted ones,
        /// uses the same icon as CONNECTED.
        /// </summary>
        private string GetStateIconPath(BLUETOOTH_DEVICE_STATE state)
        {
            switch (state)
            {
                case BLUETOOTH_DEVICE_STATE.CONNECTED:
                case BLUETOOTH_DEVICE_STATE.PARAMING:
                case BLUETOOTH_DEVICE_STATE.GAME_PLAYING:
                case BLUETOOTH_DEVICE_STATE.GAME_RESULT:
                case BLUETOOTH_DEVICE_STATE.GAME_CHOISE:
                    return "Texture/ControlItem/yuan_2";
                case BLUETOOTH_DEVICE_STATE.GAME_PAUSE:
                case BLUETOOTH_DEVICE_STATE.GAME_UPDATE:
                    return "Texture/ControlItem/yuan_3";
                case BLUETOOTH_DEVICE_STATE.DISCONNECTED_WHILE:
                    return "Texture/ControlItem/yuan_1";

                default:
                    return "Texture/ControlItem/yuan_2";
            }

        }


        /// <summary>
        /// Maps an index to the button icon: 2 and 3 give the pause picture, while 0, 1 and any
        /// other value give the working picture.
        /// </summary>
        private string GetPlayChangeBtIconPath(int state)
        {
            Logger.Log(string.Format("GetPlayChangeBtIconPath state:{0}", state));
            switch (state)
            {
                case 0:
                case 1:
                    return "Texture/ControlItem/working";
                case 2:
                    return "Texture/ControlItem/pause";
                case 3:
                    return "Texture/ControlItem/pause";
                default:
                    return "Texture/ControlItem/working";
            }
        }

    }
}
