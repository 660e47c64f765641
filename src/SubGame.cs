/*
 * Routes device and server responses for vision training and checks: Init ties each network
 * command to one handler, and the handlers update players in UserManager, device records in
 * BluetoothDataManager, the check and training caches, and UI panels through PanelEventsCenter
 * events. A training runs as a loop. BeginTraining(mac) asks the server for the game list of the
 * player's current item, OnGetGameTypeGameInfoOver sends the parameters to the device,
 * OnBtTrainResults uploads each result, and OnPeopleTrainUpSuc either starts the next item or ends
 * the training. Checks take a parallel path through SubGameCheckDataManager. Each unbind here
 * clears both sides of the link: the device pid becomes 0 and the player MAC becomes empty.
 */
using System;
using System.Collections.Generic;
using static MyopiaControl.Scripts.GlobalFunction;
using LitJson;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class SubGame : SQSingleton<SubGame>
    {
        /// <summary>
        /// Static, so one value is shared by every instance. Init resets it to NONE, and SetGameID
        /// is the only other writer in this class.
        /// </summary>
        public static GAME_TYPE_ENUM GameID { get; private set; } = GAME_TYPE_ENUM.NONE;

        public static void SetGameID(GAME_TYPE_ENUM gameID)
        {
            GameID = gameID;
        }

        /// <summary>
        /// Handlers only receive responses once they are registered here, so this must run before
        /// the device or the server sends these commands. The check data manager is initialised
        /// first, so its state exists before check responses such as cmd_resp_bt_step_to_check are
        /// forwarded to it.
        /// </summary>
        public void Init()
        {
            SQSingleton<SubGameCheckDataManager>.Instance.Init();
            GameID = GAME_TYPE_ENUM.NONE;
            var netBridge = SQSingleton<InnerNetBridge>.Instance;
            netBridge.Regist(NetProtocols.cmd_resp_bt_after_setparams_serial, OnAfterSetTrainingParam); //参数下发后的响应后开始训练;
            netBridge.Regist(NetProtocols.cmd_resp_bt_begin_training_confirmed, OnTrainingBeginConfirmed); //B端确认开始训练;
            netBridge.Regist(NetProtocols.cmd_resp_bt_e_orientation, OnEOrientation); //手柄方向
            netBridge.Regist(NetProtocols.cmd_resp_bt_training_results, OnBtTrainResults); //B端返回训练结束信息
            netBridge.Regist(NetProtocols.cmd_peopletrainup_suc, OnPeopleTrainUpSuc); //训练单次数据上传成功
            netBridge.Regist(NetProtocols.cmd_peopleendtrain_suc, OnPeopleEndTrainSuc); //训练结束成功
            netBridge.Regist(NetProtocols.cmd_peoplecheckend_suc, OnPeopleEndCheckSuc); //检查训练结束
            netBridge.Regist(NetProtocols.cmd_peoplestarttrain_suc, OnPeopleStartTrainSuc); //用户开始训练
            netBridge.Regist(NetProtocols.cmd_peoplestarttrain_err, OnPeopleStartTrainErr); //用户训练错误
            netBridge.Regist(NetProtocols.cmd_resp_bt_running_state, OnBtRunStateChange); //B端状态发生的变化
            netBridge.Regist(NetProtocols.cmd_peoplecheck_suc, OnTCPGetCheckParamSuc); //用户开始检查
            netBridge.Regist(NetProtocols.cmd_peoplecheck_err, OnTCPGetCheckParamErr); //错误
            netBridge.Regist(NetProtocols.cmd_peoplechecking_suc, OnTCPGetCheckingParamSuc); //无屏情况下，用户正在检查；
            netBridge.Regist(NetProtocols.cmd_peoplecheck_upsuc, OnTCPUpCheckSuc); //检查项目结束，上传结束数据。
            netBridge.Regist(NetProtocols.cmd_resp_bt_sys_check_result, OnBtSysCheckResult); //B端返回检查结果
            netBridge.Regist(NetProtocols.cmd_resp_bt_sys_check_last_result, OnBtSysCheckLastResult); //B端返回最后的检查结果
            netBridge.Regist(NetProtocols.cmd_resp_bt_sys_blend_init_param, OnBtSysBlendInitParam); //B端返回融像检查初始化参数
            netBridge.Regist(NetProtocols.cmd_resp_bt_blend_confirm, OnBlendConfirm); //B端返回融像检查可信度
            netBridge.Regist(NetProtocols.cmd_resp_bt_sys_cur_param, OnBtSysCurParam); //B端返回进入游戏配置参数
            netBridge.Regist(NetProtocols.cmd_resp_bt_sys_loading_state, OnBtSysLoading); //B端游戏加载变换状态通知
            netBridge.Regist(NetProtocols.cmd_peopleinfo_suc, OnPeopelInfoSuc);
            netBridge.Regist(NetProtocols.cmd_peopletraininfo_over, OnPeopleTrainInfoOver); //获取训练计划
            netBridge.Regist(NetProtocols.cmd_peopletrainoldinfo_over, OnPeopleTrainOldInfoOver); //获取之前训练计划
            netBridge.Regist(NetProtocols.cmd_peoplechangejp_suc, OnPeopleChangeJPSucc); //改变瞳距成功
            netBridge.Regist(NetProtocols.cmd_resp_bt_change_jp_complete, OnBtChangeJPComplete); //B端调节瞳距完成
            netBridge.Regist(NetProtocols.cmd_peoplechangedomeye_suc, OnChangeDomeye);
            netBridge.Regist(NetProtocols.cmd_peoplechangecontrol_suc, OnChangeControlSuc); //改变键盘语音控制成功
            netBridge.Regist(NetProtocols.cmd_resp_bt_step_to_check, OnChangeCheckIndex); //用户手柄进入下一步检查
            netBridge.Regist(NetProtocols.cmd_gameinfo_over, OnGetGameTypeGameInfoOver);
        }

        /// <summary>
        /// Inserts or updates a player from the info reply. An existing entry is re-initialised in
        /// place, so code already holding that PlayerUnit sees the new data. Otherwise a new player
        /// is added from the model.
        /// </summary>
        private void OnPeopelInfoSuc(Resp resp)
        {
            var mod = resp.model as Model_cmd_peopleinfo_suc;
            var id = mod.peopleid;
            if (UserManager.PlayerDic.ContainsKey(id))
            {
                UserManager.PlayerDic[id].Init(mod);
            }
            else
            {
                UserManager.AddPlayer(mod);
            }
        }

        private void OnPeopleTrainInfoOver(Resp resp)
        {
            var mod = resp.model as Model_cmd_peopletraininfo_over;
            var id = mod.peopleid;
            // A placeholder PlayerUnit holding only the id is added when the plan arrives before
            // the person info, so the indexer on the next line always finds an entry.
            if (UserManager.PlayerDic.ContainsKey(id) == false)
            {
                UserManager.AddPlayer(new PlayerUnit(id));
            }

            UserManager.PlayerDic[id].InitTrainPlan(mod);
        }

        /// <summary>
        /// For an unknown player, the old plan is stored on a fresh placeholder, and then the
        /// person info and the current plan are requested. Their replies land in OnPeopelInfoSuc,
        /// which re-initialises this same entry, and in OnPeopleTrainInfoOver.
        /// </summary>
        private void OnPeopleTrainOldInfoOver(Resp resp)
        {
            var mod = resp.model as Model_cmd_peopletrainoldinfo_over;
            var id = mod.peopleid;
            if (UserManager.PlayerDic.ContainsKey(id))
            {
                UserManager.PlayerDic[id].InitTrainingPlan(mod);
            }
            else
            {
                UserManager.AddPlayer(new PlayerUnit(id));
                UserManager.PlayerDic[id].InitTrainingPlan(mod);
                new REQ_cmd_peopleinfo_req(id).Send();
                new REQ_cmd_peopletraininfo_req(id).Send();
            }
        }

        private void OnPeopleChangeJPSucc(Resp resp)
        {
            var mod = resp.model as Model_cmd_peoplechangejp_suc;
            // With no local player the reply is dropped after logging, so nothing is pushed to the
            // device either.
            var playerUnit = UserManager.GetPlayerUnit(mod.PeopleId);
            if (playerUnit == null)
            {
                Logger.LogError($"OnPeopleChangeJPSucc unit==null peopleId:{mod.PeopleId}");
                return;
            }

            // The local record is updated before the device lookup. The player's values therefore
            // change even when no device is bound, in which case the push below is skipped with an
            // error log.
            playerUnit.UpdatePJ(mod.Pupillarydis, mod.Jawdis);

            //如果有绑定的设备，那么发送下发数据
            var (hadBoundDevice, boundDeviceMac) = BluetoothDataManager.Instance.BoundBluetoothDeviceMac(mod.PeopleId);
            if (hadBoundDevice)
            {
                new REQ_cmd_req_bt_up_param(boundDeviceMac, (ushort) mod.Pupillarydis, (ushort) mod.Jawdis).Send();
            }
            else
            {
                Logger.LogError(
                    $"OnPeopleChangeJPSucc but no boundDevice.pid:{mod.PeopleId},{mod.Pupillarydis},{mod.Jawdis}");
            }
        }

        private void OnBtChangeJPComplete(Resp obj)
        {
            // Carries no payload; listeners of EVENT_CHANGE_JP_SUCC only learn that the device
            // finished adjusting.
            PanelEventsCenter.sNotifier.DispatchCmd("EVENT_CHANGE_JP_SUCC", null);
        }

        /// <summary>
        /// Only forwards the new dominant eye to a bound device. Nothing is stored locally here,
        /// and without a bound device the reply is dropped silently.
        /// </summary>
        private void OnChangeDomeye(Resp resp)
        {
            var mod = resp.model as Model_cmd_peoplechangedomeye_suc;
            var (hadBoundDevice, boundDeviceMac) = BluetoothDataManager.Instance.BoundBluetoothDeviceMac(mod.peopleid);
            if (hadBoundDevice)
            {
                new REQ_cmd_req_bt_changeYSY(boundDeviceMac, mod.dominanteye).Send();
            }
        }

        private void OnChangeControlSuc(Resp resp)
        {
            var mod = resp.model as Model_cmd_peoplechangecontrol_suc;
            var voicecontrol = UserManager.Voicecontrol;
            var Keyboardcontrol = UserManager.Keyboardcontrol;
            var newvoicecontrol = mod.Voicecontrol;
            var newKeyboardcontrol = mod.Keyboardcontrol;

            Logger.Log(
                $"voicecontrol:{voicecontrol},new_voicecontrol:{newvoicecontrol},keyboardcontrol:{Keyboardcontrol},new_keyboardcontrol:{newKeyboardcontrol}");

            // Prompt codes as used here: voice turned on plays 4 and off plays 2; keyboard on
            // plays 3 and off plays 1. A prompt plays only when a flag actually changed, so a
            // reply that repeats the current values plays nothing but is still broadcast below.
            if (newvoicecontrol != voicecontrol) //播放语音开关切换提示语音
            {
                if (newvoicecontrol == 1)
                {
                    SourceManager.Instance.PlayChangeInputControl(4);
                }
                else
                {
                    SourceManager.Instance.PlayChangeInputControl(2);
                }
            }

            if (newKeyboardcontrol != Keyboardcontrol) //播放键盘开关切换提示语音
            {
                if (newKeyboardcontrol == 1)
                {
                    SourceManager.Instance.PlayChangeInputControl(3);
                }
                else
                {
                    SourceManager.Instance.PlayChangeInputControl(1);
                }
            }

            // The old values were read above, before this overwrite. Reversing the order would
            // make every comparison equal, and no prompt would ever play.
            UserManager.ChangeInputControl(mod.Voicecontrol, mod.Keyboardcontrol);

            // Snapshots the MACs of the devices connected at this moment into a stack. Devices
            // that connect later are not included, and the stack pops in the reverse of the
            // dictionary's enumeration order.
            var dict = BluetoothDataManager.Instance.BluetoothConnectedDeviceDataDict;
            int count = dict.Count;
            var needSysDeviceMacList = new Stack<string>(capacity: count);
            foreach (var pair in dict)
            {
                needSysDeviceMacList.Push(pair.Key);
            }

            if (count > 0) //将mac存到列表里，分隔0.2s给所有处于训练界面的手柄发送语音按键控制信息
            {
                // Each tick pops one MAC and sends the new flags to it. count is passed alongside
                // the 0.2 s interval, so one tick is planned per snapshotted device. A tick that
                // finds the stack already empty cancels the timer and logs instead of sending.
                Action<TimeoutInfo> actionStart = ti =>
                {
                    if (needSysDeviceMacList.Count > 0)
                    {
                        new REQ_cmd_req_bt_changeinputcontrol(needSysDeviceMacList.Pop(), mod.Voicecontrol,
                            mod.Keyboardcontrol).Send();
                    }
                    else
                    {
                        ti.Cancel();
                        Logger.LogError(
                            $"InvokeRepeating run error mNeedSysDeviceMacList.Count:{needSysDeviceMacList.Count}");
                    }
                };
                GTimer.InvokeRepeating(actionStart, 0.2f, count);
            }
        }

        private void OnChangeCheckIndex(Resp resp)
        {
            var mod = resp.model as Model_cmd_resp_bt_step_to_check;
            // The device reports that the user stepped to the next check; the whole model goes to
            // the check manager, which moves its current check index.
            SQSingleton<SubGameCheckDataManager>.Instance.ChangeCurSubGameCheckIndex(mod);
        }

        /// <summary>
        /// Marks the device as showing results, then uploads one record for the person named in the
        /// message. That pid is not checked against the device's bound pid here.
        /// </summary>
        private void OnBtTrainResults(Resp resp)
        {
            var mod = resp.model as Model_cmd_resp_bt_training_results;
            var mac = mod.Mac;
            var bd = BluetoothDataManager.Instance.GetBluetoothConnectedData(mac);
            bd?.SetState(BLUETOOTH_DEVICE_STATE.GAME_RESULT);

            //训练单次上传
            var pid = mod.PeopleId;
            //合并成训练平台要的编号
            uint trainType = ((1u + mod.GameType) * 10 + mod.EyeNMT) + 1;
            // trainType folds the game type and the trained eye into one code. For example,
            // GameType 2 with EyeNMT 1 gives (1+2)*10+1+1 = 32. EyeNMT values from 0 to 9 keep the
            // codes of different game types apart; GameType 0 with EyeNMT 10 gives 21, the same
            // code as GameType 1 with EyeNMT 0.
            Logger.Log($"OnBtTrainResults trainType:{trainType}");
            // The server's cmd_peopletrainup_suc reply to this upload drives OnPeopleTrainUpSuc,
            // which decides whether the next item starts.
            new REQ_cmd_peopletrainup_req(pid, trainType, //训练项目簇
                mod.TrainTime, //单次时间:平均反应时间
                mod.SumTime, //累计时间
                mod.Accuracy, //正确率
                mac, //设备MAC
                mod.CorrectCount, //正确次数
                mod.WrongCount, //错误次数
                mod.TotalCount, //总次数
                mod.AveragePeriod, //平均反应时间
                mod.POriPicSize, //正相对大小
                mod.NOriPicSize, //负相对大小
                mod.PPicSize, //正绝对大小
                mod.NPicSize, //负绝对大小
                mod.LeftPosMirror, //左侧正向轴
                mod.LeftNegMirror, //左侧负向轴
                mod.RightPosMirror, //右侧正向轴
                mod.RightNegMirror, //右侧负向轴
                mod.PosCorrectCount, //正向图形正确次数
                mod.PosTotalCount, //正向图形总次数
                mod.PosAccuracy, //正向图形正确率
                mod.NegCorrectCount, //负向图形正确次数
                mod.NegTotalCount, //负向图形总次数
                mod.NegAccuracy, //负向图形正确率
                mod.Relax, //反馈调查 不紧张，轻松程度
                mod.Nervous, //反馈调查 紧张程度
                mod.ExamTongShiShi, //观察方法1
                mod.ExamRHFucou, //观察方法2
                mod.ExamRHDivide, //观察方法3
                mod.ExamStere, //注视方法
                mod.Score, //总 得分
                mod.EyeNMT, //训练眼
                mod.TJResponsetime, //瞳距图片等待时长
                mod.TJLockSightingMakeSize, //能够n秒锁定跟标志的相应大小
                mod.TJLockGlass, //能够n秒锁定跟标志的在左右眼的数量
                mod.TSSStimulatebackground, //不交替刺激背景
                mod.TSSAlternateFlashingTime, //左右目图形的闪烁速率
                mod.FusionType, //融像的类型
                mod.SightingMarkType, //注视标志物
                mod.speed, mod.levelpos, mod.verticalpos, mod.fusiondivide, mod.fusionconverge, mod.stere,
                mod.isflash, mod.inhibitionarg, mod.stepspan, mod.State, mod.Picsizetype, mod.Fusiontraintype,
                mod.GameId).Send();
        }
        /// <summary>
        /// 服务器收到用户开启训练的消息后发送的成功回包
        /// </summary>
        /// <param name="resp"></param>
        private void OnPeopleStartTrainSuc(Resp resp)
        {
            var mod = resp.model as Model_cmd_peoplestarttrain_suc;
            if (mod == null)
            {
                Logger.LogError("OnPeopleStartTrainSuc mod==null");
                return;
            }

            // A missing player only skips the local state update. BeginTraining below still runs,
            // and it resolves the player again from the device's bound pid, not from mod.Pid.
            var player = UserManager.GetPlayerUnit(mod.Pid);
            if (player != null)
            {
                player.StartTrain(); //当前训练游戏的类型

                player.TrainState = 3; //状态变为训练中;
                player.InitParam(mod); //开启训练之前,一些参数的处理。
            }

            //开始训练
            BeginTraining(mod.Mac);
        }

        private void OnPeopleStartTrainErr(Resp resp)
        {
            var mod = resp.model as Model_cmd_peoplestarttrain_err;
            if (mod == null)
            {
                Logger.LogError("OnPeopleStartTrainErr mod==null");
                return;
            }

            // The confirm action is empty, so confirming does nothing beyond what the tip panel
            // itself does.
            void act() { }

            var tip = TipPanelParam.Get().Init("提示", mod.err, "确认", act);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tip);
        }

        private void OnPeopleTrainUpSuc(Resp resp)
        {
            var rsp = resp as RESP_cmd_peopletrainup_suc;
            // Duplicate replies are dropped: an Index equal to the last handled one returns at
            // once, and any other Index is recorded before processing. Only the latest index is
            // kept, so the sequence A, A handles A once, but A, B, A handles A twice.
            if (rsp.Index == NetConfig.HadBackTCPIndex)
            {
                Logger.LogError($"OnPeopleTrainUpSuc rsp.Index:{rsp.Index}==NetConfig.HadBackTCPIndex:{NetConfig.HadBackTCPIndex}");
                return;
            }

            NetConfig.SetHadBackTCPIndex(rsp.Index);
            var mod = resp.model as Model_cmd_peopletrainup_suc;
            if (mod == null)
            {
                return;
            }

            var mac = mod.Mac;
            // Acknowledges the stored result to the device, then closes both the training and the
            // game-running panels.
            new REQ_cmd_req_bt_training_results(mac).Send();
            //关闭训练界面。关闭游戏运行界面
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TRAINING_CLOSE", null);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_CLOSE", null);
            var bd = BluetoothDataManager.Instance.GetBluetoothConnectedData(mac);
            Logger.Log($"bd:{bd?.Tostring()},mod.Pid:{mod.Pid}");
            var upPlayerID = mod.Pid;
            // The follow-up logic runs only while the device is still bound to the person whose
            // data was uploaded. Otherwise the else branch ends all of that person's training.
            if (bd != null && bd.HadPlayerUnit() && bd.Pid == upPlayerID)
            {
                var player = UserManager.GetPlayerUnit(bd.Pid);
                if (player != null)
                {
                    //重新获取玩家训练计划信息
                    new REQ_cmd_peopletraininfo_req(player.Pid).Send();
                    Logger.Log($"player.TrainState:{player.TrainState}");
                    // TrainState is read on both sides of EndTrain. If it is nonzero before,
                    // EndTrain runs. If it is 0 afterwards, the server is told the training ended,
                    // and the reply comes back in OnPeopleEndTrainSuc. Any other value starts the
                    // next item on the same MAC through BeginTraining.
                    if (player.TrainState != 0)
                    {
                        player.EndTrain(); //结束训练游戏的类型

                        if (player.TrainState == 0)
                        {
                            new REQ_cmd_peopleendtrain_req(player.Pid, mac, 0).Send();
                        }
                        else
                        {
                            BeginTraining(mac);
                        }
                    }
                    else
                    {
                        // When TrainState was already 0, nothing is sent; the device and the
                        // player are unlinked from both sides.
                        Logger.Log("OnPeopleTrainUpSuc 已完成训练的解绑");
                        BluetoothDataManager.Instance.UpdateConnectedDeviceDataPid(bd.Mac, 0);
                        player.SetMac(string.Empty);
                    }
                }
            }
            else
            {
                //兼容电脑更新状态后，员工端上传训练数据那边的状态,终止训练
                var upPlayer = UserManager.GetPlayerUnit(upPlayerID);
                // Reached when the device is gone, unbound, or bound to someone else. Only the
                // uploaded person's training is ended, and the device record is left unchanged.
                Logger.Log($"走到了 EndAllTrain upPlayerID:{upPlayerID}");
                if (upPlayer != null)
                {
                    upPlayer.EndAllTrain();
                }
            }
        }

        private void OnPeopleEndTrainSuc(Resp resp)
        {
            Logger.Log("=====================>训练结束");
            var model = resp.model as Model_cmd_peopleendtrain_suc;
            if (model == null)
            {
                return;
            }

            string mac = model.Mac;
            // The cached game type for the MAC is cleared first, even when no player is bound to
            // the device.
            CacheUtil.DelGameTypeByMac(mac);
            var bd = BluetoothDataManager.Instance.GetBluetoothConnectedData(mac);
            if (bd != null && bd.HadPlayerUnit())
            {
                PlayerUnit player = UserManager.GetPlayerUnit(bd.Pid);
                if (player != null)
                {
                    // With TrainState 0 the device is told OVER and then unbound. Otherwise
                    // EndAllTrain stops the remaining items and the device is told OVER but stays
                    // bound.
                    if (player.TrainState == 0)
                    {
                        new REQ_cmd_req_bt_running_state(mac, RUNNING_STATE.OVER).Send();
                        BluetoothDataManager.Instance.UpdateConnectedDeviceDataPid(bd.Mac, 0);
                        player.SetMac(string.Empty);
                    }
                    else //剩下单项训练都结束了停止训练
                    {
                        Logger.Log("=====================>停止训练");
                        player.EndAllTrain();
                        new REQ_cmd_req_bt_running_state(mac, RUNNING_STATE.OVER).Send();
                    }
                }
            }
        }

        private void OnPeopleEndCheckSuc(Resp resp)
        {
            Logger.Log("OnPeopleEndCheckSuc");
            var mod = resp.model as Model_cmd_peoplecheckend_suc;
            if (mod == null)
            {
                return;
            }

            // The player's check state updates even without a bound device. The device teardown
            // below needs both a bound MAC and CheckState 0.
            var playerUnit = UserManager.GetPlayerUnit(mod.PeopleId);
            playerUnit?.UpdateCheckState(mod.CheckState, mod.CheckDays);
            var (hadBoundDevice, boundDeviceMac) = BluetoothDataManager.Instance.BoundBluetoothDeviceMac(mod.PeopleId);
            Logger.Log($"OnPeopleEndCheckSuc hadBoundDevice:{hadBoundDevice},{boundDeviceMac}");
            if (hadBoundDevice == false)
            {
                return; //如果没有绑定设备，不需要发送。
            }

            string mac = boundDeviceMac;
            if (mod.CheckState == 0) //检查结束,
            {
                new REQ_cmd_req_bt_running_state(mac, RUNNING_STATE.OVER).Send();
                // Order matters for the UI: the device is told OVER and unlinked, both caches are
                // cleared, and only then is the user main panel refreshed, so the refresh sees the
                // cleared state.
                BluetoothDataManager.Instance.UpdateConnectedDeviceDataPid(boundDeviceMac, 0);
                playerUnit?.SetMac(string.Empty);
                //清空检查数据缓存
                SQSingleton<SubGameCheckDataManager>.Instance.ClearCheck(mod.PeopleId);
                //清除训练配置信息缓存
                SQSingleton<SubGameDataManager>.Instance.SetCurTrainingUseBTParam(boundDeviceMac);
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERMAIN_REFRESH", null);
            }
            else
            {
                Logger.LogError("OnPeopleEndCheckSuc Error checkstate!=0,服务器出问题了。");
            }
        }

        /// <summary>
        /// Path for a check already in progress. If the person is marked checked (1) and their
        /// device is working, the loading panel closes and no data is reloaded. Otherwise the check
        /// data is set with isReconnected true. Unlike OnTCPGetCheckParamSuc, it shows no error and
        /// leaves the player's check state untouched.
        /// </summary>
        private void OnTCPGetCheckingParamSuc(Resp resp)
        {
            var mod = resp.model as Model_cmd_peoplecheck_suc;
            Logger.Log("OnTCPGetCheckParamSuc model:" + JsonUtility.ToJson(mod));
            //checkstate,1检查过；2未检查
            if (mod.checkstate == 1 &&
                BluetoothDataManager.Instance.BluetoothDeviceIsWorking(mod.peopleid))
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
                return;
            }
            SQSingleton<SubGameCheckDataManager>.Instance.SetData(mod, isReconnected: true);
        }
        private void OnTCPGetCheckParamSuc(Resp resp)
        {
            var mod = resp.model as Model_cmd_peoplecheck_suc;
            Logger.Log("OnTCPGetCheckParamSuc model:" + JsonUtility.ToJson(mod));
            // Stores the server's check state, check days and the left, right and both-eye sight
            // parameters on the player before any branch is taken.
            UserManager.GetPlayerUnit(mod.peopleid).UpdateCheckState(mod.checkstate, mod.checkdays,
                mod.exam_leftSightParam, mod.exam_rightSightParam, mod.exam_eyeSightParam);

            //checkstate,1检查过；2未检查
            if (mod.checkstate == 1)
            {
                // Called before the working test; its return value is not used here.
                BluetoothDataManager.Instance.BoundBluetoothDeviceState(mod.peopleid);
                //检查正在使用，无法使用(或允许游客使用,或强制终止其他人使用并开启新用户检查)
                if (BluetoothDataManager.Instance.BluetoothDeviceIsWorking(mod.peopleid))
                {
                    var tip = TipPanelParam.Get().Init("错误", "当前用户正在检查", "退出", () => { });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tip);
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
                    return;
                }
            }

            SQSingleton<SubGameCheckDataManager>.Instance.SetData(mod);
        }

        private void OnTCPGetCheckParamErr(Resp resp)
        {
            var mod = resp.model as Model_cmd_peoplecheck_err;
            Logger.Log("OnTCPGetCheckParamErr model:" + JsonUtility.ToJson(mod));
            // Shows the server's error text and closes loading, so a failed check start does not
            // leave the loading panel open.
            var tip = TipPanelParam.Get().Init("错误", mod.err, "退出", () => { });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tip);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
        }

        private void OnTCPUpCheckSuc(Resp resp)
        {
            var mod = resp.model as Model_cmd_peoplecheck_upsuc;
            //发送检查结束的信息给B端，让B端进入视力检查阶段
            new REQ_cmd_req_bt_check_end_to_b(mod.mac, mod.peopleid, mod.checkindex).Send();
            if (mod.repeatSend == 0)
            {
                var unit = UserManager.GetPlayerUnit(mod.peopleid);
                if (unit != null)
                {
                    unit.UpdateCheckState(mod.checkstate, mod.checkdays);
                    // The unbind goes through the player's pid rather than mod.mac, so it clears
                    // whichever device is currently bound to this player.
                    var (hadBoundDevice, boundDeviceMac) = BluetoothDataManager.Instance.BoundBluetoothDeviceMac(unit.Pid);
                    if (hadBoundDevice)
                    {
                        //清除向服务器发送的训练信息缓存信息
                        SQSingleton<SubGameDataManager>.Instance.SetCurTrainingUseBTParam(boundDeviceMac);

                        // Teardown order: the training parameter cache for the MAC, then the
                        // cached game type, then the link on both sides. The link is cleared only
                        // if the device is still connected.
                        CacheUtil.DelGameTypeByMac(boundDeviceMac);
                        //解绑
                        var bd = BluetoothDataManager.Instance.GetBluetoothConnectedData(boundDeviceMac);
                        if (bd != null)
                        {
                            bd.SetPid(0);
                            unit.SetMac(string.Empty);
                        }
                    }

                    // Answering yes closes any open record panel and reopens it on the check page
                    // for this player. Answering no does nothing.
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                        TipPanelParam.Get().Init("检查结束", "所有检查已完成，是否查看检查报告", "是", "否", () =>
                        {
                            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERRECORD_CLOSE", null);
                            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERRECORD_OPEN",
                                new RecordeViewMod(unit, RecordeViewMod.PageNum.CheckPage));
                        }, () => { }));
                }
                else
                {
                    Logger.LogError($"OnTCPUpCheckSuc PlayerUnit==null peopleid:{mod.peopleid}");
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                        TipPanelParam.Get().Init("错误", "训练用户数据错误", "确定", () => { }));
                }
            }
        }

        private void OnBtRunStateChange(Resp resp)
        {
            var mod = resp.model as Model_cmd_resp_bt_running_state;
            if (mod == null)
            {
                return;
            }

            var mac = mod.Mac;
            var bd = BluetoothDataManager.Instance.GetBluetoothConnectedData(mac);
            if (bd.HadPlayerUnit())
            {
                PlayerUnit player = UserManager.GetPlayerUnit(bd.Pid);
                if (player != null)
                {
                    // Running-state changes are ignored while the server check state is 1
                    // (checking), so a device state change during a check never pauses or resumes
                    // training.
                    if (player.SvrCheckState == 1) //正在检查中
                    {
                        return;
                    }

                    BLUETOOTH_DEVICE_STATE state = (BLUETOOTH_DEVICE_STATE) mod.State;
                    // Only GAME_PAUSE and GAME_PLAYING act; any other state value is ignored.
                    if (state == BLUETOOTH_DEVICE_STATE.GAME_PAUSE) //切换到暂停页面
                    {
                        player.PauseCurTrain();
                    }
                    else if (state == BLUETOOTH_DEVICE_STATE.GAME_PLAYING) //切换回游戏训练页面
                    {
                        player.StartTrain();
                    }
                }
            }
        }

        private void OnBtSysCheckResult(Resp resp)
        {
            var mod = resp.model as Model_cmd_resp_bt_sys_check_result;
            SQSingleton<SubGameCheckDataManager>.Instance.SysData(mod);
            // GameType 6 also refreshes the blend init and confirm parameters for the MAC, using
            // the overloads that take only the MAC.
            if (mod.GameType == 6)
            {
                SQSingleton<SubGameCheckDataManager>.Instance.SetCurBlendInitParam(mod.Mac);
                SQSingleton<SubGameCheckDataManager>.Instance.SetBendConfirmParam(mod.Mac);
            }
        }

        private void OnBtSysCheckLastResult(Resp resp)
        {
            // Closes the game item, training and loading panels before the final result goes to
            // the check manager for upload to the server.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_CLOSE", null);
            var mod = resp.model as Model_cmd_resp_bt_sys_check_last_result;
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TRAINING_CLOSE", null);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
            SQSingleton<SubGameCheckDataManager>.Instance.SendCheckDataToTcpServer(mod);
        }

        private void OnBtSysBlendInitParam(Resp resp)
        {
            var mod = resp.model as Model_cmd_resp_bt_sys_blend_init_param;
            SQSingleton<SubGameCheckDataManager>.Instance.SetBendInitParam(mod);
        }

        private void OnBlendConfirm(Resp resp)
        {
            var mod = resp.model as Model_cmd_resp_bt_blend_confirm;
            SQSingleton<SubGameCheckDataManager>.Instance.SetBendConfirmParam(mod.Mac, mod);
        }

        private void OnBtSysCurParam(Resp resp)
        {
            var mod = resp.model as Model_cmd_resp_bt_sys_cur_param;
            // The parameters are cached for the MAC before anything else. A device with no bound
            // player adopts the PeopleId from the game parameters, so later handlers that go
            // through bd.Pid can find the player.
            SQSingleton<SubGameDataManager>.Instance.SetCurTrainingUseBTParam(mod.Mac, mod);
            GAME_TYPE_ENUM gameType = (GAME_TYPE_ENUM)mod.GameType;
            var bd = BluetoothDataManager.Instance.GetBluetoothConnectedData(mod.Mac);
            if (bd != null && !bd.HadPlayerUnit())
            {
                bd.SetPid(mod.GameParam.PeopleId);
            }

            // For check game types, when the training view is open on this device, it is closed
            // and reopened with the device data after the new game type is set, so it shows the
            // next check. Other devices only record the type, and non-check types do the same.
            if (gameType == GAME_TYPE_ENUM.ADJUST_CHECK_PRE
                || gameType == GAME_TYPE_ENUM.ADJUST_CHECK
                || gameType == GAME_TYPE_ENUM.BLEND_CHECK
                || gameType == GAME_TYPE_ENUM.NRA_PRA_CHECK
                || gameType == GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK
                || gameType == GAME_TYPE_ENUM.EYE_POS_CHECK
                || gameType == GAME_TYPE_ENUM.STEREO_CHECK
            )
            {
                if (bd != null)
                {
                    if (SQSingleton<SubGameDataManager>.Instance.CurOpenTrainViewMac.Equals(bd.Mac))
                    {
                        //关闭训练界面。进入下一个检查游戏的等待（检查活动）
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TRAINING_CLOSE", null);
                        bd.SetCurGameTypeParam((GAME_TYPE_ENUM) mod.GameType);
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TRAINING_OPEN", bd);
                    }
                    else
                    {
                        bd.SetCurGameTypeParam((GAME_TYPE_ENUM) mod.GameType);
                    }
                }
                else
                {
                    Logger.LogError(
                        $"OnBtSysCurParam mac:{mod.Mac}，gametype:{mod.GameType},{JsonUtility.ToJson(mod)}");
                }
            }
            else
            {
                if (bd != null)
                {
                    bd.SetCurGameTypeParam((GAME_TYPE_ENUM) mod.GameType);
                }
                else
                {
                    Logger.LogError(
                        $"OnBtSysCurParam mac:{mod.Mac}，gametype:{mod.GameType},{JsonUtility.ToJson(mod)}");
                }
            }

            //关闭加载提示
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
        }

        private void OnBtSysLoading(Resp resp)
        {
            var mod = resp.model as Model_cmd_resp_bt_sys_loading_state;
            Logger.Log($"OnBtSysLoading State:{mod.State},Content:{mod.Content}");
            // Acts only for the device whose training view is open. State 0 closes loading. State
            // 1 closes the game item panel and opens loading with the device's Content text. Any
            // other state changes nothing.
            if (SQSingleton<SubGameDataManager>.Instance.CurOpenTrainViewMac.Equals(mod.Mac))
            {
                if (mod.State == 0)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
                }
                else if (mod.State == 1)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_CLOSE", null);
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_OPEN",
                        LoadingParame.Get().Init(mod.Content, 1f, float.MaxValue));
                }
            }
        }

        /// <summary>
        /// First step of starting an item. It resolves the device's bound player and current item,
        /// falling back to FindCurFirstTrain, and asks the server for the game list of that kind.
        /// The reply arrives in OnGetGameTypeGameInfoOver, which sends the actual parameters. For
        /// example, GetTrainKind 3 sends type 2, which that handler maps to BLEND.
        /// </summary>
        public void BeginTraining(string mac)
        {
            var bd = BluetoothDataManager.Instance.GetBluetoothConnectedData(mac);
            if (bd != null && bd.HadPlayerUnit())
            {
                PlayerUnit player = UserManager.GetPlayerUnit(bd.Pid);
                if (player != null)
                {
                    TrainParamUnit curTrain = player.CurTrain;
                    if (curTrain == null)
                    {
                        curTrain = player.FindCurFirstTrain();
                    }

                    // With no item at all, a tip offers to open the add-project panel for this
                    // player, and nothing is sent.
                    if (curTrain == null)
                    {
                        Logger.LogError("该用户没有训练项目，请添加");
                        //弹窗提示
                        var tip = TipPanelParam.Get().Init("提示",
                            "该用户暂无训练项目，请前往添加", "确认", () =>
                            {
                                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_ADDPROJECT_OPEN",
                                    new UserAddProjectViewMod(player, true, null));
                            });
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tip);
                        return;
                    }
                    int trainType = curTrain.GetTrainKind() - 1;
                    new REQ_cmd_gameinfo_req(player.Pid, (uint) trainType).Send();
                }
                else
                {
                    Logger.LogError($"BeginTraining player==null mac:{mac},pid:{bd.Pid}");
                }
            }
            else
            {
                Logger.LogError($"bd.HadPlayerUnit()==false mac:{mac},pid:{bd?.Pid}");
            }
        }
        
        private void OnGetGameTypeGameInfoOver(Resp resp)
        {
            var model = resp.model as Model_cmd_gameinfo_over;
            // An empty reply is treated as fatal: the tip's confirm action quits the app.
            if (model.totalnum <= 0 || model.itemList.Count <= 0)
            {
                Logger.LogError(
                    $"错误，OnGetGameTypeGameInfoOver.totalnum:{model.totalnum},model.itemList.Count:{model.itemList.Count}");
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                    TipPanelParam.Get().Init("提示", "服务器数据异常，请重新登陆", "确认", () =>
                    {
                        GameControl.Instance.AppQuit();
                    }));
                return;
            }

            // The person is taken from the first item only. The MAC comes from that person's bound
            // device, not from the request that led to this reply.
            var pid = model.itemList[0].peopleid;
            var (hadBoundDevice, boundDeviceMac) = BluetoothDataManager.Instance.BoundBluetoothDeviceMac(pid);
            string mac = hadBoundDevice ? boundDeviceMac : string.Empty;
            if (string.IsNullOrWhiteSpace(mac))
            {
                Logger.LogError("错误，BluetoothDataManager.Instance.BoundBluetoothDeviceMac hadBoundDevice==false");
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                    TipPanelParam.Get().Init("提示", "当前用户未绑定设备", "确认", () => { }));
                return;
            }

            PlayerUnit player = UserManager.GetPlayerUnit(pid);
            if (player != null)
            {
                // The current item is resolved again, as in BeginTraining(mac), because the reply
                // carries no item. Both lookups must yield the same item, or the parameters sent
                // would not match the kind whose games were requested.
                TrainParamUnit curTrain = player.CurTrain;
                if (curTrain == null)
                {
                    curTrain = player.FindCurFirstTrain();
                }

                if (curTrain == null)
                {
                    Logger.LogError("该用户没有训练项目，请添加");
                    //弹窗提示
                    var tip = TipPanelParam.Get().Init("提示",
                        "该用户暂无训练项目，请前往添加", "确认", () =>
                        {
                            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_ADDPROJECT_OPEN",
                                new UserAddProjectViewMod(player, true, null));
                        });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tip);
                    return;
                }
        
                // The capacity comes from totalnum, but the entries come from itemList, so the
                // list holds itemList.Count games.
                var games = new List<SubGameTrainingKindGameInfoData>((int)model.totalnum);
                foreach (var item in model.itemList)
                {
                    games.Add(new SubGameTrainingKindGameInfoData().SetData(item.type,item.gameid,item.gamename));
                }

                // trainType is the kind minus 1: 0 adjust, 1 simultaneous vision, 2 blend, 3
                // stereo. Any other value matches no case, and nothing is sent. Each case casts
                // the item to its parameter class and adds the player's distances and the global
                // keyboard and voice flags to the payload.
                int trainType = curTrain.GetTrainKind() - 1;
                switch (trainType)
                {
                    case 0:
                        var adjustData = curTrain as AdjustParamUnit;
                        BeginTraining(mac, GAME_TYPE_ENUM.ADJUST
                            , new SubGameAdjustTrainingParam(player.Pid, (ushort) trainType, (ushort) adjustData.EyeNMT,
                                (ushort) adjustData.SumTime, player.Pupillarydis, player.Jawdis,
                                UserManager.Keyboardcontrol, UserManager.Voicecontrol
                                , adjustData.LeftEyePositive, adjustData.LeftEyeNegative, adjustData.RightEyePositive,
                                adjustData.RightEyeNegative
                                , adjustData.PPicSize, adjustData.NPicSize, adjustData.EyeNMT,
                                adjustData.SightingMarkType, adjustData.ResponseTime
                                , adjustData.LockSightingMarkSize, adjustData.LockGlass, adjustData.StepSpan, 0, adjustData.PicsizeType)
                            , games);
                        break;
                    case 1:
                        var simData = curTrain as SimultaneouslyParamUnit;
                        BeginTraining(mac,GAME_TYPE_ENUM.SIMULTANEOUSVISION,
                            new SubGameSimultaneousTrainingParam(player.Pid, (ushort) trainType, (ushort) simData.EyeNMT,
                                    (ushort) simData.SumTime, player.Pupillarydis, player.Jawdis,
                                    UserManager.Keyboardcontrol, UserManager.Voicecontrol
                                    , simData.LevelPos, simData.VerticalPos, simData.EyeNMT,
                                    simData.StimulateBackground, simData.AlternateFlashingTime, simData.PicSize,
                                    player.Dominanteye, simData.IsFlash, 0), games
                        );
                        break;
                    case 2:
                        var rongHeData = curTrain as RongHeParamUnit;
                        BeginTraining(mac,GAME_TYPE_ENUM.BLEND,
                            new SubGameExamTrainingParam(player.Pid, (ushort) trainType, (ushort) rongHeData.EyeNMT,
                                (ushort) rongHeData.SumTime, player.Pupillarydis, player.Jawdis,
                                UserManager.Keyboardcontrol, UserManager.Voicecontrol
                                , rongHeData.LevelPos, rongHeData.VerticalPos, rongHeData.FuCou, rongHeData.Divide,
                                rongHeData.EyeNMT, rongHeData.PicSize, rongHeData.FusionType,
                                rongHeData.SightingMarkType, 0, rongHeData.Speed,rongHeData.FusionTrainType), games
                        );
                        break;
                    case 3:
                        var liTiData = curTrain as LiTiParamUnit;
                        BeginTraining(mac,GAME_TYPE_ENUM.STEREO,
                            new SubGameStereoTrainingParam(player.Pid, (ushort) trainType, (ushort) liTiData.EyeNMT,
                                (ushort) liTiData.SumTime, player.Pupillarydis, player.Jawdis,
                                UserManager.Keyboardcontrol, UserManager.Voicecontrol, liTiData.Stere,
                                liTiData.EyeNMT, liTiData.SightingMarkType, 0), games
                        );
                        break;
                }
            }
            else
            {
                Logger.LogError($"BeginTraining player==null mac:{mac},pid:{pid}");
            }
            
        }

        /// <summary>
        /// Last step of the start: the parameters go out as a Unity JsonUtility string and the game
        /// list as a LitJson string in one request. A blank MAC or null data only logs. The device
        /// answers with cmd_resp_bt_after_setparams_serial, which OnAfterSetTrainingParam handles.
        /// </summary>
        public void BeginTraining(string mac, GAME_TYPE_ENUM gameType, SubGameBaseTrainingParam data,List<SubGameTrainingKindGameInfoData> list)
        {
            if (string.IsNullOrWhiteSpace(mac) || data == null)
            {
                Logger.LogError("BeginTraining Error");
                return;
            }

            new REQ_cmd_req_bt_training_params(mac, (ushort) gameType, JsonUtility.ToJson(data), JsonMapper.ToJson(list)).Send();
        }

        /// <summary>
        /// Starts the check with the pid argument, while the player lookup uses the device's bound
        /// pid. The loading panel is closed on every path, including the two error tips.
        /// </summary>
        public void BeginCheck(string mac, uint pid)
        {
            var bd = BluetoothDataManager.Instance.GetBluetoothConnectedData(mac);
            if (bd.HadPlayerUnit())
            {
                PlayerUnit player = UserManager.GetPlayerUnit(bd.Pid);
                if (player != null)
                {
                    SQSingleton<SubGameCheckDataManager>.Instance.BeginCheck(mac, pid); //开启检查
                }
                else
                {
                    Logger.LogError($"BeginCheck player==null mac:{mac},pid:{bd.Pid}");
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                        TipPanelParam.Get().Init("错误", "数据错误，用户数据异常", "退出", () => { }));
                }
            }
            else
            {
                Logger.LogError($"BeginCheck bd.HadPlayerUnit()==false mac:{mac},pid:{bd.Pid}");
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                    TipPanelParam.Get().Init("错误", "所使用的设备未绑定检查用户", "退出", () => { }));
            }

            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
        }

        //参数下发后的响应
        private void OnAfterSetTrainingParam(Resp resp)
        {
            var mod = resp.model as Model_cmd_resp_bt_after_setparams_serial;
            // On state 2 the game info is fetched and the parameters are sent (BeginTraining), as
            // when a training starts. The loading panel closes on any state.
            if (mod.State == 2)
            {
                BeginTraining(mod.Mac);
            }

            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
        }

        //B端确认开始训练
        private void OnTrainingBeginConfirmed(Resp resp)
        {
            // Notifies panels with the MAC, marks the device GAME_PLAYING, and then echoes the
            // confirmation back to the device.
            var mod = resp.model as Model_cmd_resp_bt_begin_training_confirmed;
            var mac = mod.Mac;
            PanelEventsCenter.sNotifier.DispatchCmd("RECEIVE_B_BEGIN_CONFIRMED", mac);
            BluetoothDataManager.Instance.ChangeConnectedDeviceState(mac, BLUETOOTH_DEVICE_STATE.GAME_PLAYING);
            //发送确认指令
            new REQ_cmd_req_bt_begin_training_confirmed(mac).Send();
            var bd = BluetoothDataManager.Instance.GetBluetoothConnectedData(mac);
            Logger.Log("进入训练界面后确认开始训练===========>11111111111111111111111111" + bd.HadPlayerUnit().ToString());
        }

        //B端手柄方向
        private void OnEOrientation(Resp resp)
        {
            // Orientation carries a JSON string whose shape depends on the game type. It is parsed
            // into the matching data class, with ADJUST split further by GameID, and stored on the
            // device. CHANGE_GAME_SYS_INFO then tells panels which MAC changed, and any unlisted
            // type parses into the base class.
            var mod = resp.model as Model_cmd_resp_bt_e_orientation;
            string mac = mod.Mac;
            var bd = BluetoothDataManager.Instance.GetBluetoothConnectedData(mac);
            Logger.Log(
                $"OnEOrientation mac:{mac},index:{mod.Index},{mod.Orientation},GameType:{mod.GameType},connectedData:{bd != null}");
            if (bd != null)
            {
                GAME_TYPE_ENUM gameType = (GAME_TYPE_ENUM) mod.GameType;
                SubGameSysBaseData data = null;
                switch (gameType)
                {
                    case GAME_TYPE_ENUM.ADJUST:
                        data = CreateAdjustSysData(mod.GameID, mod.Orientation);
                        break;
                    case GAME_TYPE_ENUM.SIMULTANEOUSVISION:
                        data = JsonUtility.FromJson<SubGameSysSimultaneousData>(mod.Orientation);
                        break;
                    case GAME_TYPE_ENUM.BLEND:
                        data = JsonUtility.FromJson<SubGameSysBlendData>(mod.Orientation);
                        break;
                    case GAME_TYPE_ENUM.STEREO:
                        data = JsonUtility.FromJson<SubGameSysStereoData>(mod.Orientation);
                        break;
                    case GAME_TYPE_ENUM.ADJUST_CHECK:
                    case GAME_TYPE_ENUM.ADJUST_CHECK_PRE:
                        data = JsonUtility.FromJson<SubGameSysAdjustCheckData>(mod.Orientation);
                        break;
                    case GAME_TYPE_ENUM.BLEND_CHECK:
                        data = JsonUtility.FromJson<SubGameSysBlendCheckData>(mod.Orientation);
                        break;
                    case GAME_TYPE_ENUM.NRA_PRA_CHECK:
                        data = JsonUtility.FromJson<SubGameSysNRAPRACheckData>(mod.Orientation);
                        break;
                    case GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK:
                        data = JsonUtility.FromJson<SubGameSysSimultaneousCheckData>(mod.Orientation);
                        break;
                    case GAME_TYPE_ENUM.EYE_POS_CHECK:
                        data = JsonUtility.FromJson<SubGameSysEyePosCheckData>(mod.Orientation);
                        break;
                    case GAME_TYPE_ENUM.STEREO_CHECK:
                        data = JsonUtility.FromJson<SubGameSysStereoCheckData>(mod.Orientation);
                        break;
                    default:
                        data = JsonUtility.FromJson<SubGameSysBaseData>(mod.Orientation);
                        break;
                }

                bd.SetOrientation(data);
                PanelEventsCenter.sNotifier.DispatchCmd("CHANGE_GAME_SYS_INFO", mac);
            }
            else
            {
                Logger.LogError("no mac connecteddevice " + mac);
            }
        }
        
        /// <summary>
        /// Maps an adjust game ID to its data class. ID 5 and any ID above 7 are unmapped: they get
        /// a bare base object built from ADJUST, the ID and 0, and the JSON is only logged, not
        /// parsed.
        /// </summary>
        private SubGameSysBaseData CreateAdjustSysData(ushort gameID, string orientation)
        {
            Logger.Log("orientation==" + orientation);
            switch (gameID)
            {
                case 0:
                    return JsonUtility.FromJson<SubGameSysAdjustTrainingData>(orientation);
                case 1:
                    return JsonUtility.FromJson<SubGameSysAdjustMiceEatCookiesTrainingData>(orientation);
                case 2:
                    return JsonUtility.FromJson<SubGameSysAdjustRingtossTrainingData>(orientation);
                case 3:
                    return JsonUtility.FromJson<SubGameSysAdjustShootTargetTrainingData>(orientation);
                case 4:
                    return JsonUtility.FromJson<SubGameSysAdjustShopingTrainingData>(orientation);
                case 6:
                    return JsonUtility.FromJson<SubGameSysAdjustBombTrainingData>(orientation);
                case 7:
                    return JsonUtility.FromJson<SubGameSysAdjustCubeGameTrainingData>(orientation);
                default:
                    return new SubGameSysBaseData(GAME_TYPE_ENUM.ADJUST, gameID, 0);
            }
        }
    }
}
