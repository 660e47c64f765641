/*
 * Keeps each person's state for a run of vision checks between the server and a bound Bluetooth
 * device. Init must run first, because it creates every collection and most members use them
 * without a null check. ReconnectRequestCheckData asks the server for a person's check parameters
 * and progress. SetData turns the reply into one parameter object per enabled check, registers
 * three per-person entries and, when a device is bound, starts the check.
 * ChangeCurSubGameCheckIndex and SysData then record step changes and per-check results,
 * BeginCheck sends parameters, step index and results to the device, and SendCheckDataToTcpServer
 * uploads the summary and clears the person's entries.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Pairs the server's check index for one person with the parameter object built for each
    /// enabled check, keyed by game type; SetData creates it and BeginCheck sends both parts to the
    /// device.
    /// </summary>
    public class SubGameCheckServerData
    {
        /// <summary>
        /// Taken from Model_cmd_peoplecheck_suc.checkIndex and passed back unchanged in
        /// REQ_cmd_req_bt_begin_check.
        /// </summary>
        public uint CheckIndex;

        public XDictionary<GAME_TYPE_ENUM, SubGameBaseTrainingParam> CheckDict;
        public SubGameCheckServerData(uint checkIndex, XDictionary<GAME_TYPE_ENUM, SubGameBaseTrainingParam> dict)
        {
            CheckIndex = checkIndex;
            CheckDict = dict;
        }
    }
    /// <summary>
    /// 检查数据管理类('来自客户端','发送客户端')
    /// </summary>
    public class SubGameCheckDataManager : SQSingleton<SubGameCheckDataManager>
    {
        /// <summary>
        /// 游戏检查数据的保存管理
        /// </summary>
        private XDictionary<uint, XDictionary<GAME_TYPE_ENUM, SubGameCheckSaveBaseData>> mSubGameCheckSaveDataDict;
        /// <summary>
        /// 游戏检查的原始数据记录
        /// </summary>
        private XDictionary<uint, SubGameCheckServerData> mSubGameCheckDict;
        /// <summary>
        /// 游戏检查的遍历记录
        /// </summary>
        private XDictionary<uint, int> mCurSubGameCheckIndexDict;

        /// <summary>
        /// Person ids for which ReconnectRequestCheckData has already sent its two requests. This
        /// class only adds to the list, and Init empties it by replacing it, so each id is
        /// requested at most once per Init.
        /// </summary>
        private XList<uint> mReconnectCheckDataList;

        //记录由服务端发送过来的当前的blend参数记录
        private XDictionary<string, Model_cmd_resp_bt_sys_blend_init_param> BlendInitParamDict;
        /// <summary>
        /// Latest blend confirm reply per device MAC, set and cleared through SetBendConfirmParam.
        /// </summary>
        private XDictionary<string, Model_cmd_resp_bt_blend_confirm> BlendConfirmParamDict;

        /// <summary>
        /// Read by SetData while it builds parameters: when true and the adjust check is enabled,
        /// an ADJUST_CHECK_PRE entry is added before ADJUST_CHECK. Changing it later does not alter
        /// parameters already built.
        /// </summary>
        public bool IsAdjustCheckPre { get; private set; } = true;

        /// <summary>
        /// Turned into 1 or 0 and passed into each parameter object SetData builds; like
        /// IsAdjustCheckPre it is read only at build time.
        /// </summary>
        public bool IsWatchDemo { get; private set; } = true;

        /// <summary>
        /// A null mode deletes the entry for mac, and a non-null one is added. The log records only
        /// whether mode was non-null, not its content.
        /// </summary>
        public void SetCurBlendInitParam(string mac, Model_cmd_resp_bt_sys_blend_init_param mode = null)
        {
            Logger.Log(string.Format("SetCurBlendInitParam mac:{0},mode:{1}", mac, mode != null));
            if (mode == null)
            {
                BlendInitParamDict.Remove(mac);
                return;
            }
            BlendInitParamDict.Add(mac, mode);
        }

        /// <summary>
        /// Returns null both when nothing was stored for mac and after a null set removed it,
        /// logging the dictionary's current count in that case.
        /// </summary>
        public Model_cmd_resp_bt_sys_blend_init_param GetCurBlendInitParam(string mac)
        {
            if (BlendInitParamDict.TryGetValue(mac, out Model_cmd_resp_bt_sys_blend_init_param blendParam))
            {
                return blendParam;
            }
            Logger.Log(string.Format("GetCurBlendInitParam mac:{0},mode return null BlendInitParamDict.Count:{1}", mac, BlendInitParamDict.Count));
            return null;
        }

        /// <summary>
        /// Same contract as SetCurBlendInitParam but for confirm replies: null removes the mac
        /// entry, anything else is added.
        /// </summary>
        public void SetBendConfirmParam(string mac, Model_cmd_resp_bt_blend_confirm model = null)
        {
            if (model == null)
            {
                BlendConfirmParamDict.Remove(mac);
                return;
            }
            BlendConfirmParamDict.Add(mac, model);
        }

        /// <summary>
        /// Null means no confirm reply is stored for this mac.
        /// </summary>
        public Model_cmd_resp_bt_blend_confirm GetBendConfirmParam(string mac)
        {
            if (BlendConfirmParamDict.TryGetValue(mac, out Model_cmd_resp_bt_blend_confirm value))
            {
                return value;
            }
            return null;
        }

        public void SetIsAdjustCheckPre(bool v)
        {
            IsAdjustCheckPre = v;
            Logger.Log(string.Format("SetIsAdjustCheckPre IsAdjustCheckPre:{0}", IsAdjustCheckPre));
        }

        public void SetIsWatchDemo(bool v)
        {
            IsWatchDemo = v;
            Logger.Log(string.Format("SetIsWatchDemo IsWatchDemo:{0}", IsWatchDemo));
        }

        /// <summary>
        /// The fields have no initializers, so the blend, check and reconnect methods need this to
        /// have run; ClearCheck returns early if it has not.
        /// </summary>
        public void Init()
        {
            mSubGameCheckSaveDataDict = new XDictionary<uint, XDictionary<GAME_TYPE_ENUM, SubGameCheckSaveBaseData>>();
            mSubGameCheckDict = new XDictionary<uint, SubGameCheckServerData>();
            mCurSubGameCheckIndexDict = new XDictionary<uint, int>();
            mReconnectCheckDataList = new XList<uint>();
            BlendInitParamDict = new XDictionary<string, Model_cmd_resp_bt_sys_blend_init_param>();
            BlendConfirmParamDict = new XDictionary<string, Model_cmd_resp_bt_blend_confirm>();
        }

        /// <summary>
        /// Sends the parameter and progress requests for pid at most once. It returns early if pid
        /// was already requested or if SetData has already stored a non-empty parameter set for it.
        /// The id is recorded before sending, so a repeated call is skipped too.
        /// </summary>
        public void ReconnectRequestCheckData(uint pid)
        {
            Logger.Log(string.Format("ReconnectRequestCheckData pid:{0}", pid));
            if (mReconnectCheckDataList.Contains(pid))
            {
                Logger.Log(string.Format("ReconnectRequestCheckData pid:{0}.no need to send cmd", pid));
                return;
            }
            if (HadCheckParam(pid))
            {
                Logger.Log(string.Format("HadCheckParam pid:{0}.no need to send cmd", pid));
                return;
            }
            mReconnectCheckDataList.Add(pid);
            //检查参数获取的请求
            new REQ_cmd_peopleinfo_req(pid).Send();
            //检查进度获取的请求
            new REQ_cmd_peoplechecking_req(pid).Send();
        }

        /// <summary>
        /// 设置检查的数据,正常只有第一次才需要,重连的时候不需要初始化检查数据,只需要初始化检查进度.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isReconnected"></param>
        public void SetData(Model_cmd_peoplecheck_suc model, bool isReconnected = false)
        {
            // A second SetData for a person whose data is still stored is rejected rather than
            // overwriting it, so ClearCheck has to remove the old entry first. Every early exit
            // closes the loading panel.
            if (mSubGameCheckDict.ContainsKey(model.peopleid))
            {
                Logger.LogError(string.Format("SubGameCheckDataManager Init mSubGameCheckDict.ContainsKey peopleid:{0}", model.peopleid));
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
                return;
            }
            // The player unit supplies the pupillary and jaw distances copied into every parameter
            // object.
            PlayerUnit person = UserManager.GetPlayerUnit(model.peopleid);
            if (person == null)
            {
                Logger.LogError(string.Format("SubGameCheckDataManager Init player==null peopleid:{0}", model.peopleid));
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
                return;
            }
            var dict = new XDictionary<GAME_TYPE_ENUM, SubGameBaseTrainingParam>();
            // sort is a comma-separated list of game type numbers. A token becomes an entry only
            // when its check flag is set, and entries are added in token order. int.Parse throws
            // on an empty or non-numeric token, which includes an empty sort string.
            var split = model.sort.Split(new string[] { "," }, StringSplitOptions.None);
            foreach (var str in split)
            {
                var ts = int.Parse(str);
                // The adjust check adds two entries: the optional guide entry first, then the
                // check itself with its mirror values, picture size, sight parameters and per-eye
                // sort order.
                if (model.adjust_check == 1 && ts == (int)GAME_TYPE_ENUM.ADJUST_CHECK)
                {
                    if (IsAdjustCheckPre)
                    {
                        var pre = new SubGameAdjustCheckPreParam(model.peopleid, 10, 0, 65535, person.Pupillarydis, person.Jawdis,
                           UserManager.Keyboardcontrol, UserManager.Voicecontrol,
                           model.leftposmirror, model.leftnegmirror, model.rightposmirror, model.rightnegmirror, model.tjpicsize,
                           model.exam_eyeSightParam, (uint)(IsWatchDemo ? 1 : 0));
                        dict.Add(GAME_TYPE_ENUM.ADJUST_CHECK_PRE, pre);
                    }
                    // tjchecktime is narrowed to ushort, so larger values wrap.
                    var item = new SubGameAdjustCheckParam(model.peopleid, (ushort)GAME_TYPE_ENUM.ADJUST_CHECK, 0, (ushort)model.tjchecktime, person.Pupillarydis, person.Jawdis,
                        UserManager.Keyboardcontrol, UserManager.Voicecontrol,
                        model.leftposmirror, model.leftnegmirror, model.rightposmirror, model.rightnegmirror, model.tjpicsize,
                        model.exam_leftSightParam, model.exam_rightSightParam, model.exam_eyeSightParam,
                        model.rightsort, model.leftsort, model.eyesort, (uint)(IsWatchDemo ? 1 : 0));
                    dict.Add(GAME_TYPE_ENUM.ADJUST_CHECK, item);
                }
                else if (model.simultaneousvision_check == 1 && ts == (int)GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK)
                {
                    var item = new SubGameBaseTrainingParam(
                        model.peopleid, (ushort)GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK, 0, 65535,
                        person.Pupillarydis, person.Jawdis, UserManager.Keyboardcontrol, UserManager.Voicecontrol, (uint)(IsWatchDemo ? 1 : 0)
                        );
                    dict.Add(GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK, item);
                }
                else if (model.eyepos_check == 1 && ts == (int)GAME_TYPE_ENUM.EYE_POS_CHECK)
                {
                    var item = new SubGameEyePosCheckParam(
                        model.peopleid, (ushort)GAME_TYPE_ENUM.EYE_POS_CHECK, 0, 65535,
                        person.Pupillarydis, person.Jawdis, UserManager.Keyboardcontrol, UserManager.Voicecontrol,
                        model.is_horizontal, model.is_vertical, (uint)(IsWatchDemo ? 1 : 0));
                    dict.Add(GAME_TYPE_ENUM.EYE_POS_CHECK, item);
                }
                else if (model.fusion_check >= 1 && ts == (int)GAME_TYPE_ENUM.BLEND_CHECK)
                {
                    var item = new SubGameBlendCheckParam(model.peopleid, (ushort)GAME_TYPE_ENUM.BLEND_CHECK, 0, 65535,
                         person.Pupillarydis, person.Jawdis, UserManager.Keyboardcontrol, UserManager.Voicecontrol, model.rhpicsize, (ushort)model.speed,
                          0, (uint)(IsWatchDemo ? 1 : 0), model.fusion_check);
                    dict.Add(GAME_TYPE_ENUM.BLEND_CHECK, item);
                }
                else if (model.stereopsis_check == 1 && ts == (int)GAME_TYPE_ENUM.STEREO_CHECK)
                {
                    var item = new SubGameBaseTrainingParam(model.peopleid, (ushort)GAME_TYPE_ENUM.STEREO_CHECK, 0, 65535, person.Pupillarydis, person.Jawdis, UserManager.Keyboardcontrol, UserManager.Voicecontrol, (uint)(IsWatchDemo ? 1 : 0));
                    dict.Add(GAME_TYPE_ENUM.STEREO_CHECK, item);
                }
                else if (model.nra_pra_check == 1 && ts == (int)GAME_TYPE_ENUM.NRA_PRA_CHECK)
                {
                    var item = new SubGameNRAPRACheckParam(
                        model.peopleid, (ushort)GAME_TYPE_ENUM.NRA_PRA_CHECK, 0, 65535, person.Pupillarydis, person.Jawdis, UserManager.Keyboardcontrol, UserManager.Voicecontrol,
                        model.nra_pra_picsize, (uint)(IsWatchDemo ? 1 : 0)
                        );
                    dict.Add(GAME_TYPE_ENUM.NRA_PRA_CHECK, item);
                }
            }
            // Registers the three per-person entries together: parameters, an empty result store
            // that SysData fills, and step index 0. BeginCheck requires all three.
            var serverData = new SubGameCheckServerData(model.checkIndex, dict);
            mSubGameCheckDict.Add(model.peopleid, serverData);
            mSubGameCheckSaveDataDict.Add(model.peopleid, new XDictionary<GAME_TYPE_ENUM, SubGameCheckSaveBaseData>());
            mCurSubGameCheckIndexDict.Add(model.peopleid, 0);
            (bool hadBoundDevice, string mac) = TSingleton<BluetoothDataManager>.Instance.BoundBluetoothDeviceMac(model.peopleid);
            // After a reconnect, a bound device that is playing, showing a result or paused keeps
            // its state, and only an idle one is started again. Without a bound device the loading
            // panel is just closed.
            if (isReconnected)
            {
                if (!hadBoundDevice)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
                    return;
                }
                var state = TSingleton<BluetoothDataManager>.Instance.BoundBluetoothDeviceState(model.peopleid);
                if (state == BLUETOOTH_DEVICE_STATE.GAME_PLAYING || state == BLUETOOTH_DEVICE_STATE.GAME_RESULT || state == BLUETOOTH_DEVICE_STATE.GAME_PAUSE)
                {
                    Logger.Log("SetData 当前工作中。那直接返回。因为他在工作中");
                    return;
                }
                else
                {
                    Logger.Log("SetData 没有工作，那么就需要走下去。");
                }
            }
            else if (!hadBoundDevice)
            {
                // On a first run without a bound device, the choice panel is opened for the person
                // instead of starting a check.
                Logger.LogError(string.Format("SubGameCheckDataManager Init hadBoundDevice==false peopleid:{0}", model.peopleid));
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CHECK_CHOISE_OPEN", person);
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
                return;
            }
            Logger.Log(string.Format("will to beginCheck.mac:{0},peopleid:{1}", mac, model.peopleid));
            // Reached only with a bound device; mac comes from the binding lookup above.
            SQSingleton<SubGame>.Instance.BeginCheck(mac, model.peopleid);
        }

        /// <summary>
        /// Sends the stored parameters, the current step index and the results gathered so far to
        /// the device with that MAC. Returns false and closes the loading panel when any of the
        /// three per-person entries is missing, for example after ClearCheck.
        /// </summary>
        public bool BeginCheck(string mac, uint pid)
        {
            if (mSubGameCheckDict.ContainsKey(pid) && mCurSubGameCheckIndexDict.ContainsKey(pid) && mSubGameCheckSaveDataDict.ContainsKey(pid))
            {
                var data = mSubGameCheckDict[pid];
                new REQ_cmd_req_bt_begin_check(mac, data.CheckIndex, mCurSubGameCheckIndexDict[pid], data.CheckDict, mSubGameCheckSaveDataDict[pid]).Send();
                return true;
            }
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_CLOSE", null);
            return false;
        }


        /// <summary>
        /// Records the step the device reports. Ids that SetData never set up are ignored, and
        /// Index is cast to int.
        /// </summary>
        public void ChangeCurSubGameCheckIndex(Model_cmd_resp_bt_step_to_check model)
        {
            Logger.Log(string.Format("ChangeCurSubGameCheckIndex people:{0},index:{1}", model.PeopleID, model.Index));
            if (mCurSubGameCheckIndexDict.ContainsKey(model.PeopleID))
            {
                Logger.Log(string.Format("ChangeCurSubGameCheckIndex last index:{0}", mCurSubGameCheckIndexDict[model.PeopleID]));
                mCurSubGameCheckIndexDict[model.PeopleID] = (int)model.Index;
            }
        }

        /// <summary>
        /// 保存单个关卡的检查数据
        /// </summary>
        /// <param name="model"></param>
        public void SysData(Model_cmd_resp_bt_sys_check_result model)
        {
            // Stores one check's result JSON for a person. A result for a person with no store
            // (never set up, or already cleared) is dropped. A second result for the same game
            // type is logged and dropped, so the first one stays.
            var gameType = (GAME_TYPE_ENUM)model.GameType;
            var pid = model.PeopleID;
            if (mSubGameCheckSaveDataDict.TryGetValue(pid, out var dict))
            {
                if (dict.ContainsKey(gameType))
                {
                    Logger.LogError(string.Format("SysDatam SubGameCheckSaveDataDict peopleID:{0},dict.ContainsKey gameType:{1}", pid, gameType));
                    return;
                }
                // Each case deserializes Content into that check's result type with JsonUtility.
                // Other game types, such as ADJUST_CHECK_PRE, add nothing.
                switch (gameType)
                {
                    case GAME_TYPE_ENUM.ADJUST_CHECK:
                        dict.Add(gameType, JsonUtility.FromJson<SubGameAdjustCheckSaveData>(model.Content));
                        break;
                    case GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK:
                        dict.Add(gameType, JsonUtility.FromJson<SubGameSimultaneousCheckSaveData>(model.Content));
                        break;
                    case GAME_TYPE_ENUM.EYE_POS_CHECK:
                        dict.Add(gameType, JsonUtility.FromJson<SubGameEyePosCheckSaveData>(model.Content));
                        break;
                    case GAME_TYPE_ENUM.BLEND_CHECK:
                        dict.Add(gameType, JsonUtility.FromJson<SubGameBlendCheckSaveData>(model.Content));
                        break;
                    case GAME_TYPE_ENUM.STEREO_CHECK:
                        dict.Add(gameType, JsonUtility.FromJson<SubGameStereoCheckSaveData>(model.Content));
                        break;
                    case GAME_TYPE_ENUM.NRA_PRA_CHECK:
                        dict.Add(gameType, JsonUtility.FromJson<SubGameNRAPRACheckSaveData>(model.Content));
                        break;
                }
            }
        }

        /// <summary>
        /// 是否拥有检查参数,只用于统一查看者使用.
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        public bool HadCheckParam(uint pid)
        {
            // True only if the person has stored parameters with at least one entry. An empty set
            // counts as false; SetData builds one when no sort token matches an enabled flag.
            if (mSubGameCheckDict.TryGetValue(pid, out var data))
            {
                var dict = data.CheckDict;
                dict.GetList();
                if (dict.Count > 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// 整体检查数据上传至服务器端
        /// </summary>
        /// <param name="model"></param>
        public void SendCheckDataToTcpServer(Model_cmd_resp_bt_sys_check_last_result model)
        {
            // Reads the result dictionary carried in the model, not this manager's own store.
            var dict = model.CheckSaveDict;
            SubGameAdjustCheckSaveData adjust = null; uint has_adjust = 0;
            // For each check type the has flag becomes 1 when the key exists. The as cast gives
            // null if the stored object has another type, and then the flag stays 1 but that
            // check's fields are sent as defaults.
            if (dict.ContainsKey(GAME_TYPE_ENUM.ADJUST_CHECK))
            {
                adjust = dict[GAME_TYPE_ENUM.ADJUST_CHECK] as SubGameAdjustCheckSaveData; has_adjust = 1;
            }
            SubGameBlendCheckSaveData blendCheck = null; uint has_blendCheck = 0;
            if (dict.ContainsKey(GAME_TYPE_ENUM.BLEND_CHECK))
            {
                blendCheck = dict[GAME_TYPE_ENUM.BLEND_CHECK] as SubGameBlendCheckSaveData; has_blendCheck = 1;
            }
            SubGameEyePosCheckSaveData eyepos = null; uint has_eyepos = 0;
            if (dict.ContainsKey(GAME_TYPE_ENUM.EYE_POS_CHECK))
            {
                eyepos = dict[GAME_TYPE_ENUM.EYE_POS_CHECK] as SubGameEyePosCheckSaveData; has_eyepos = 1;
            }
            SubGameNRAPRACheckSaveData nra_pra = null; uint has_nra_pra = 0;
            if (dict.ContainsKey(GAME_TYPE_ENUM.NRA_PRA_CHECK))
            {
                nra_pra = dict[GAME_TYPE_ENUM.NRA_PRA_CHECK] as SubGameNRAPRACheckSaveData; has_nra_pra = 1;
            }
            SubGameSimultaneousCheckSaveData si = null; uint has_si = 0;
            if (dict.ContainsKey(GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK))
            {
                si = dict[GAME_TYPE_ENUM.SIMULTANEOUSVISION_CHECK] as SubGameSimultaneousCheckSaveData; has_si = 1;
            }
            SubGameStereoCheckSaveData stereo = null; uint has_stereo = 0;
            if (dict.ContainsKey(GAME_TYPE_ENUM.STEREO_CHECK))
            {
                stereo = dict[GAME_TYPE_ENUM.STEREO_CHECK] as SubGameStereoCheckSaveData; has_stereo = 1;
            }
            // Arguments are positional, so their order decides which value the server receives.
            // Missing checks send 999 for numbers and "999" for the adjust response times and eye
            // positions, and the three sort values default to 0, 1 and 2. Example: if only
            // BLEND_CHECK was saved, has_blendCheck is 1 and the other has flags are 0. The six
            // blend values come from the result, and every stereo, NRA and PRA value is 999.
            new REQ_cmd_peoplecheck_up(
                model.PeopleID, 
                has_adjust, has_si, has_blendCheck, has_stereo, has_nra_pra,
                adjust == null || has_adjust == 0 ? 999 : adjust.LeftAdjustCPM,
                adjust == null || has_adjust == 0 ? 999 : adjust.RightAdjustCPM,
                adjust == null || has_adjust == 0 ? 999 : adjust.BothAdjustCPM,
                adjust == null || has_adjust == 0 ? 999 : adjust.LeftPosCorrect,
                adjust == null || has_adjust == 0 ? 999 : adjust.LeftNegCorrect,
                adjust == null || has_adjust == 0 ? 999 : adjust.RightPosCorrect,
                adjust == null || has_adjust == 0 ? 999 : adjust.RightNegCorrect,
                adjust == null || has_adjust == 0 ? 999 : adjust.EyesPosCorrect,
                adjust == null || has_adjust == 0 ? 999 : adjust.EyesNegCorrect,
                si == null ? 999 : si.exam_tongshishi,
                blendCheck == null ? 999 : blendCheck.exam_rh_fucou_FL,
                blendCheck == null ? 999 : blendCheck.exam_rh_divide_FL,
                blendCheck == null ? 999 : blendCheck.exam_rh_fucou_MH,
                blendCheck == null ? 999 : blendCheck.exam_rh_divide_MH,
                blendCheck == null ? 999 : blendCheck.exam_rh_fucou_HF,
                blendCheck == null ? 999 : blendCheck.exam_rh_divide_HF,
                stereo == null ? 999 : stereo.Stere,
                nra_pra == null ? 999 : nra_pra.NRA,
                nra_pra == null ? 999 : nra_pra.PRA,
                adjust == null ? "999" : adjust.LeftPosAveResTime,
                adjust == null ? "999" : adjust.LeftNegAveResTime,
                adjust == null ? "999" : adjust.RightPosAveResTime,
                adjust == null ? "999" : adjust.RightNegAveResTime,
                adjust == null ? "999" : adjust.BothPosAveResTime,
                adjust == null ? "999" : adjust.BothNegAveResTime,
                has_eyepos,
                eyepos == null ? "999" : eyepos.levelpos,
                eyepos == null ? "999" : eyepos.verticalpos,
                adjust == null ? 0 : adjust.RightSort,
                adjust == null ? 1 : adjust.LeftSort,
                adjust == null ? 2 : adjust.EyeSort,
                nra_pra == null ? 999 : nra_pra.ExamNraPic,
                nra_pra == null ? 999 : nra_pra.ExamPraPic,
                blendCheck == null ? 999 : blendCheck.rhpictype,
                adjust == null ? 999 : adjust.Adjusttime,
                eyepos == null ? 999 : eyepos.is_horizontal,
                eyepos == null ? 999 : eyepos.is_vertical,
                nra_pra == null ? 999 : nra_pra.NraPraPicsize,
                model.CheckIndex,
                model.Mac
                ).Send();
            // Logs whether parameters for this person were still stored just before they are
            // cleared.
            Logger.Log(string.Format("SendCheckDataToTcpServer PeopleID:{0},Count:{1},mSubGameCheckDict.ContainsKey(model.PeopleID):{2}",
                model.PeopleID, mSubGameCheckDict.Count, mSubGameCheckDict.ContainsKey(model.PeopleID)));
            // After this, BeginCheck for the person returns false, because the parameter and
            // result entries are gone.
            ClearCheck(model.PeopleID);
        }

        /// <summary>
        /// The reply is stored under its own Mac before EVENT_SYS_BLEND_CURRENT_PARAMS is
        /// dispatched, so GetCurBlendInitParam already returns it when the event goes out.
        /// </summary>
        public void SetBendInitParam(Model_cmd_resp_bt_sys_blend_init_param blendParam)
        {
            //通知模式检查参数已经过来了。
            SetCurBlendInitParam(blendParam.Mac, blendParam);
            E_GameEvent.sNotifier.DispatchCmd("EVENT_SYS_BLEND_CURRENT_PARAMS", blendParam);
        }

        /// <summary>
        /// 清理用户的数据检查.
        /// </summary>
        /// <param name="pid"></param>
        public void ClearCheck(uint pid)
        {
            // Returns without doing anything when Init has not run yet.
            if (mSubGameCheckDict == null || mSubGameCheckSaveDataDict == null)
            {
                return;
            }
            Logger.Log(string.Format("ClearCheck pid:{0}，mSubGameCheckDict.ContainsKey(pid):{1}", pid, mSubGameCheckDict.ContainsKey(pid)));
            // Removes the parameter and result entries for pid. Each removal is guarded, so an
            // unknown pid changes nothing.
            if (mSubGameCheckDict.ContainsKey(pid))
            {
                mSubGameCheckDict.Remove(pid);
            }
            if (mSubGameCheckSaveDataDict.ContainsKey(pid))
            {
                mSubGameCheckSaveDataDict.Remove(pid);
            }
        }
    }
}
