/*
 * Drives an in-game control panel for one connected Bluetooth device and adapts it to that
 * device's game type. OnShow reads the device data from the panel params, and every later handler
 * relies on it. OnShow then lays out the widgets, starts a one-second refresh of the trained-time
 * text and shows the dominant-eye slider only for the simultaneous-vision game. Button handlers
 * send direction requests by MAC address and dominant-eye requests by player id. Other handlers
 * dispatch panel commands through PanelEventsCenter to open tips, settings or sound settings, or
 * to close training. The timer handler is removed on the hide button and on one branch of the exit
 * confirmation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Tip-level panel that shows per-game controls (direction arrows, correct count, trained time,
    /// dominant-eye slider) for the device passed as its show parameter.
    /// </summary>
    public class GameItemView: BasePanelAdapter
    {
        public static string PanelName => "PANEL_GAMEITEM_VIEW";
        /// <summary>
        /// Containers whose visibility SetViewWithGameType switches: the four-way arrows, the
        /// left/right distance pair, and the centre block holding the count and time texts.
        /// </summary>
        private GameObject eDirGo, eDistanceGo;
        private GameObject mCenter;

        private Button backFullScreenBt, leftBt, rightBt, upBt, downBt, 
            distancLeftBt, distancRightBt, hideBt, describeBt, settingBt, soundBt;

        private Text eDirTx;
        public Text mtrianTimeTx;
        public Text mcorrectNumTx;
        /// <summary>
        /// Set in OnShow from m_params; every handler after that dereferences it without a null
        /// check.
        /// </summary>
        BluetoothConnectedDeviceData ConnectedDeviceData;
        /// <summary>
        /// Frame-time accumulator for OnUpdateTime, reset to zero on each OnShow.
        /// </summary>
        float mTempTime;
        private Text mYSYCurText;
        private SliderExpand mYSYSlider;
        public GameItemView()
        {
            
            // Registers the panel as a level-1 tip panel and points it at its prefab before Init
            // loads it.
            this.panelType = EPanelType.Tips;
            this.panelLevel = 1;
            this.SetPanelPrefabPath("UI/M_Prefabs/GameItem");
        }
        public override void Init()
        {
            base.Init();
            // All lookups are paths under Root; hideBt sits directly under Root, while every other
            // widget is under GameItemGo.
            eDirGo = GameObjectTool.FindChildObj(Root, "GameItemGo/eDirGo");
            eDistanceGo = GameObjectTool.FindChildObj(Root, "GameItemGo/eDistanceGo");
            mCenter = GameObjectTool.FindChildObj(Root, "GameItemGo/Center");
            backFullScreenBt = GameObjectTool.GetChildUIScript<Button>(Root, "GameItemGo/backFullScreenBt");
            leftBt = GameObjectTool.GetChildUIScript<Button>(Root, "GameItemGo/eDirGo/leftBt");
            rightBt = GameObjectTool.GetChildUIScript<Button>(Root, "GameItemGo/eDirGo/rightBt");
            upBt = GameObjectTool.GetChildUIScript<Button>(Root, "GameItemGo/eDirGo/upBt");
            downBt = GameObjectTool.GetChildUIScript<Button>(Root, "GameItemGo/eDirGo/downBt");
            distancLeftBt = GameObjectTool.GetChildUIScript<Button>(Root, "GameItemGo/eDistanceGo/leftDistanceBt");
            distancRightBt = GameObjectTool.GetChildUIScript<Button>(Root, "GameItemGo/eDistanceGo/rightDistanceBt");
            hideBt = GameObjectTool.GetChildUIScript<Button>(Root, "hideBt");
            describeBt = GameObjectTool.GetChildUIScript<Button>(Root, "GameItemGo/describeBt");
            settingBt = GameObjectTool.GetChildUIScript<Button>(Root, "GameItemGo/settingBt");
            soundBt = GameObjectTool.GetChildUIScript<Button>(Root, "GameItemGo/soundBt");
            mcorrectNumTx = GameObjectTool.GetChildUIScript<Text>(Root, "GameItemGo/Center/mcorrectNumTx");
            eDirTx = GameObjectTool.GetChildUIScript<Text>(Root, "GameItemGo/eDirTx");
            mtrianTimeTx = GameObjectTool.GetChildUIScript<Text>(Root, "GameItemGo/Center/mtrianTimeTx");
            mYSYCurText = GameObjectTool.GetChildUIScript<Text>(Root, "GameItemGo/YSYSlider/Handle Slide Area/Handle/YSYCurText");
            mYSYSlider = GameObjectTool.GetChildUIScript<SliderExpand>(Root, "GameItemGo/YSYSlider");
        }

        /// <summary>
        /// Must run after Init, because every AddListener call here uses a field that Init filled.
        /// </summary>
        public override void InitEvent()
        {
            base.InitEvent();
            backFullScreenBt.onClick.AddListener(OnBackFullScreenBt);
            leftBt.onClick.AddListener(OnleftBt);
            rightBt.onClick.AddListener(OnrightBt);
            upBt.onClick.AddListener(OnupBt);
            downBt.onClick.AddListener(OndownBt);
            distancLeftBt.onClick.AddListener(OndistancLeft);
            distancRightBt.onClick.AddListener(OndistancRight);
            hideBt.onClick.AddListener(OnHideBt);
            describeBt.onClick.AddListener(OnDescribe);
            settingBt.onClick.AddListener(OnSetting);
            soundBt.onClick.AddListener(OnSoundSetting);
            
            // Drag-start is wired but does nothing; the value is committed only on drag end.
            mYSYSlider.onValueChanged.AddListener(OnYSYChanged);
            mYSYSlider.onBeginDrag.AddListener(OnYSYBeginDrag);
            mYSYSlider.onEndDrag.AddListener(OnYSYEndDrag);
        }

        private void OnYSYBeginDrag(float v)
        {
            
        }
        
        private void OnYSYEndDrag(float v)
        {
            
            // Snaps to one decimal and scales to a percentage, e.g. v = 0.47 gives Round(4.7) = 5,
            // then 0.5, then 50.
            uint x = (uint)(Mathf.Round(v * 10f) / 10 * 100);
            // Keyed by the player id, unlike the direction requests, which use the MAC address.
            REQ_cmd_peoplechangedomeye_req req = new REQ_cmd_peoplechangedomeye_req(ConnectedDeviceData.Pid, x);
            req.Send();
        }
        private void OnYSYChanged(float v)
        {
            // Same one-decimal snap as on drag end, so the handle settles on tenths; e.g. 0.83
            // becomes 0.8 and is labelled 80%.
            var x = Mathf.Round(v * 10f) / 10;
            mYSYSlider.value = x;
            var str = x * 100;
            GameObjectTool.SetText(mYSYCurText, str +"%");
            
            // Broadcasts the raw slider value v, not the snapped x.
            PanelEventsCenter.sNotifier.DispatchCmdFloat("PANEL_YSY_VALUE_CHANGE", v);
        }
        
        

        /// <summary>
        /// Shows the arrow controls and the full-screen back button and hides the centre block for
        /// every listed training and check type; both case groups apply the same layout. NONE and
        /// unlisted types keep the current visibility but still get the same title text.
        /// </summary>
        private void SetViewWithGameType()
        {
            var gameType = (GAME_TYPE_ENUM) ConnectedDeviceData.GameType;
            string title = "视标朝向";
            switch (gameType)
            {
                case GAME_TYPE_ENUM.NONE:
                    break;
                case GAME_TYPE_ENUM.ADJUST:
                case GAME_TYPE_ENUM.STEREO:
                case GAME_TYPE_ENUM.BLEND:
                case GAME_TYPE_ENUM.SIMULTANEOUSVISION:
                    eDirGo.SetActive(true);
                    eDistanceGo.SetActive(false);
                    title = "视标朝向";
                    GameObjectTool.SetActiveSelf(mCenter, false);
                    GameObjectTool.SetActiveSelf(backFullScreenBt.gameObject, true);
                   
                    break;
                case GAME_TYPE_ENUM.ADJUST_CHECK:
                case GAME_TYPE_ENUM.STEREO_CHECK:
                case GAME_TYPE_ENUM.BLEND_CHECK:
                case GAME_TYPE_ENUM.NRA_PRA_CHECK:
                case GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK:
                case GAME_TYPE_ENUM.EYE_POS_CHECK:
                case GAME_TYPE_ENUM.ADJUST_CHECK_PRE:
                    eDirGo.SetActive(true);
                    eDistanceGo.SetActive(false);
                    title = "视标朝向";
                    GameObjectTool.SetActiveSelf(mCenter, false);
                    GameObjectTool.SetActiveSelf(backFullScreenBt.gameObject, true);
                    break;
            }
            GameObjectTool.SetText(eDirTx, title);
        }
        


        /// <summary>
        /// The order matters: the device data must be cast from m_params before anything else,
        /// since the layout, refresh and slider code all read it. If the params are not
        /// BluetoothConnectedDeviceData, the first access throws.
        /// </summary>
        public override void OnShow()
        {
            ConnectedDeviceData = this.m_params as BluetoothConnectedDeviceData;
            mTempTime = 0f;
            SetViewWithGameType();
            // Registered on every show. OnHideBt and one exit-confirmation callback remove it; the
            // other exit paths leave it registered.
            GlobalFunction.GTimer.AddUpdateHandler(OnUpdateTime);
            RefreshCorrectNumber();
            RefreshTime();

            // The slider is forced hidden for other games and when SysData is null. In the two
            // inner failure cases (wrong SysData type, or eyeChoose not 0 or 1) its visibility is
            // left as it was.
            if (ConnectedDeviceData.GameType == (ushort) GAME_TYPE_ENUM.SIMULTANEOUSVISION)
            {
                if (ConnectedDeviceData.SysData!=null)
                {
                    var sysSiData = ConnectedDeviceData.SysData as SubGameSysSimultaneousData;
                    if (sysSiData!=null)
                    {
                        if (sysSiData.eyeChoose==0||sysSiData.eyeChoose==1)
                        {
                            GameObjectTool.SetActiveSelf(mYSYSlider.gameObject, true);
                            // Dominanteye is a percentage, so 60 becomes a slider value of 0.6.
                            mYSYSlider.value = sysSiData.Dominanteye *0.01f;
                        }
                    }
                    else
                    {
                        Logger.LogError($"ConnectedDeviceData.SysData!=null but sysSiData==null");
                    }
                }
                else
                {
                    GameObjectTool.SetActiveSelf(mYSYSlider.gameObject, false);
                }
            }
            else
            {
                GameObjectTool.SetActiveSelf(mYSYSlider.gameObject, false);
            }
        }
        void RefreshTime()
        {
            // The trained time for this player id is truncated to whole seconds before
            // GameTool.sec_to_ms formats it.
            GameObjectTool.SetText(mtrianTimeTx, GameTool.sec_to_ms((int)UserManager.GetCurTrainedTime(ConnectedDeviceData.Pid)));
        }

        /// <summary>
        /// Public so that other code can push a new count. When SysData is not
        /// SubGameSysTrainingBaseData, the text keeps its previous value.
        /// </summary>
        public void RefreshCorrectNumber()
        {
            var sysSiData = ConnectedDeviceData.SysData as SubGameSysTrainingBaseData;
            if (sysSiData!=null)
            {
                GameObjectTool.SetText(mcorrectNumTx, sysSiData.CorrectNumber.ToString());
            }
        }

        /// <summary>
        /// Adds each frame delta and refreshes the time text once per whole second, keeping the
        /// remainder. For example, deltas summing to 1.02 trigger one refresh and leave 0.02.
        /// </summary>
        bool OnUpdateTime(float arg)
        {
            mTempTime += arg;
            if ((mTempTime - 1f) >= 0)
            {
                mTempTime -= 1f;
                RefreshTime();
            }
            return false;
        }
        void OnHideBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
            GlobalFunction.GTimer.RemoveUpdateHandler(OnUpdateTime);
        }
        void OnBackFullScreenBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            var sGameType = (GAME_TYPE_ENUM) ConnectedDeviceData.GameType;
            Logger.Log($"OnBackFullScreenBt gametype:{sGameType}");
            // Check-type games ask for confirmation before leaving; other types exit at once
            // further down.
            if (sGameType == GAME_TYPE_ENUM.ADJUST_CHECK_PRE || sGameType == GAME_TYPE_ENUM.ADJUST_CHECK || sGameType == GAME_TYPE_ENUM.BLEND_CHECK || sGameType == GAME_TYPE_ENUM.NRA_PRA_CHECK
                || sGameType == GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK || sGameType == GAME_TYPE_ENUM.EYE_POS_CHECK || sGameType == GAME_TYPE_ENUM.STEREO_CHECK)
            {
                // The tip panel gets two callbacks. The first hides this panel and closes
                // training. The second only hides this panel and stops the time updates, so
                // training keeps running.
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                    TipPanelParam.Get().Init("提示", "检查过程中请勿退出", "仍要退出", "取消", () =>
                    {
                        UIPanelManager.HidePanel(this ,true);
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TRAINING_CLOSE", null);
                    }, () =>
                    {
                        UIPanelManager.HidePanel(this, true);
                        GlobalFunction.GTimer.RemoveUpdateHandler(OnUpdateTime);
                    }));
                return;
            }
            
            Logger.Log($"OnBackFullScreenBt");
            // Direct exit for non-check games: hide the panel, then broadcast the training-close
            // command.
            UIPanelManager.HidePanel(this, true);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TRAINING_CLOSE", null);
        }
        void OnDescribe()
        {
            SourceManager.Instance.PlayButtonAudio();
            var gameType = (GAME_TYPE_ENUM)ConnectedDeviceData.GameType;
            switch (gameType)
            {
                case GAME_TYPE_ENUM.NONE:
                    
                    break;
                case GAME_TYPE_ENUM.ADJUST:
                    // ADJUST games look up a description by GameId and fall back to the entry
                    // stored under key 0 when this GameId has none.
                    if (SubGameConfig.Train_Game_DescribeStrs.TryGetValue(ConnectedDeviceData.GameId, out string describeStr))
                    {
                        var param = TipPanelParam.Get().Init("<b>操作说明</b>",describeStr,
                            "确认", "取消", 1, () => { }, () => { });
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                    }
                    else
                    {
                        var param = TipPanelParam.Get().Init("<b>操作说明</b>", SubGameConfig.Train_Game_DescribeStrs[0],
                            "确认", "取消", 1, () => { }, () => { });
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                    }
                    break;
                // The four listed check types share entry 0 of DescribeStrs. The other types map
                // to fixed entries: STEREO 1, BLEND_CHECK 2, SIMULTANEOUSVISION_CHECK 3, BLEND 4,
                // EYE_POS_CHECK 5, SIMULTANEOUSVISION 6.
                case GAME_TYPE_ENUM.ADJUST_CHECK:
                case GAME_TYPE_ENUM.STEREO_CHECK:
                case GAME_TYPE_ENUM.NRA_PRA_CHECK:
                case GAME_TYPE_ENUM.ADJUST_CHECK_PRE:
                {
                    var param = TipPanelParam.Get().Init("<b>操作说明</b>", SubGameConfig.DescribeStrs[0], "确认", "取消", 1, () => { }, () => { });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                }break;
                case GAME_TYPE_ENUM.SIMULTANEOUSVISION:
                {
                    var param = TipPanelParam.Get().Init("<b>操作说明</b>", SubGameConfig.DescribeStrs[6], "确认", "取消", 1, () => { }, () => { });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                }
                    break;
                case GAME_TYPE_ENUM.STEREO:
                {
                    var param = TipPanelParam.Get().Init("<b>操作说明</b>", SubGameConfig.DescribeStrs[1], "确认", "取消", 1, () => { }, () => { });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                }
                    break;
                case GAME_TYPE_ENUM.BLEND_CHECK:
                {
                    var param = TipPanelParam.Get().Init("<b>操作说明</b>", SubGameConfig.DescribeStrs[2], "确认", "取消", 1, () => { }, () => { });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                }
                    break;
                case GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK:
                {
                    var param = TipPanelParam.Get().Init("<b>操作说明</b>", SubGameConfig.DescribeStrs[3], "确认", "取消", 1, () => { }, () => { });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                }
                    break;
                case GAME_TYPE_ENUM.BLEND:
                {
                    var param = TipPanelParam.Get().Init("<b>操作说明</b>", SubGameConfig.DescribeStrs[4], "确认", "取消", 1, () => { }, () => { });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                }
                    break;
                case GAME_TYPE_ENUM.EYE_POS_CHECK:
                {
                    var param = TipPanelParam.Get().Init("<b>操作说明</b>", SubGameConfig.DescribeStrs[5], "确认", "取消", 1, () => { }, () => { });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                }
                    break;
            }
        }

        void OnSetting()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Looks up the player unit by pid, logs and stops if none exists, and otherwise opens
            // the settings panel for that unit.
            var playerUnit = UserManager.GetPlayerUnit(ConnectedDeviceData.Pid);
            if (playerUnit==null)
            {
               Logger.LogError($"OnSetting no pid PlayerUnit pid:{ConnectedDeviceData.Pid}");
               return;
            }
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PJSETTING_OPEN", playerUnit);
        }
        
        void OnSoundSetting()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Same lookup and guard as OnSetting; the error text is the same, and only the opened
            // panel differs.
            var playerUnit = UserManager.GetPlayerUnit(ConnectedDeviceData.Pid);
            if (playerUnit==null)
            {
               Logger.LogError($"OnSetting no pid PlayerUnit pid:{ConnectedDeviceData.Pid}");
               return;
            }
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_SOUNDSETTING_OPEN", playerUnit);
        }

        void OnleftBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            DirChange(E_SIGN_DIR.LEFT);
        }
        void OnrightBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            DirChange(E_SIGN_DIR.RIGHT);
        }
        void OnupBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            DirChange(E_SIGN_DIR.UP);
        }
        void OndownBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            DirChange(E_SIGN_DIR.DOWN);
        }
        /// <summary>
        /// The distance buttons send the same LEFT and RIGHT codes as the arrow buttons.
        /// </summary>
        void OndistancLeft()
        {
            SourceManager.Instance.PlayButtonAudio();
            DirChange(E_SIGN_DIR.LEFT);
        }
        void OndistancRight()
        {
            SourceManager.Instance.PlayButtonAudio();
            DirChange(E_SIGN_DIR.RIGHT);
        }

        /// <summary>
        /// Sends the chosen direction, cast to ushort, to the device identified by its MAC address.
        /// </summary>
        void DirChange(E_SIGN_DIR dir)
        {
            REQ_cmd_req_bt_A_recognition_result req =
                new REQ_cmd_req_bt_A_recognition_result(ConnectedDeviceData.Mac, (ushort)dir);
            req.Send();
        }
        
        public override void OnHide()
        {
            base.OnHide();
            // Broadcasts the hide so that other listeners learn the panel is no longer showing.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_DOING_HIDE", null);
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
