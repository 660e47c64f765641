/*
 * Keeps the logged-in account and the known students in static state shared across the app. Init
 * fills the account fields from the login reply and passes UserId to TcpUserRequest, and the
 * Change methods then update single fields locally. PlayerDic is the single store of PlayerUnit
 * objects keyed by Pid, and ShowPlayerList holds references into it for the current list view.
 * Adding a player goes through AddPlayerDic. A new student the server reports as training gets its
 * missing details requested, and a known student has its stored instance refreshed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class UserManager : SQSingleton<UserManager>
    {
        /// <summary>
        /// Unlike the other account fields, this setter is public, so UserId can change outside
        /// Init.
        /// </summary>
        public static uint UserId { get; set; }
        public static uint Logintime { get; private set; }
        public static uint Faceid { get; private set; }
        public static uint UserState { get; private set; }
        public static uint UserType { get; private set; }
        public static uint LastUpdateTime { get; private set; }

        public static string HospitalName { get; private set; }
        public static string UserName { get; private set; }      
        public static string Telphone { get; private set; }
        public static string UpdateVersion { get; private set; }
        public static string LoginIp { get; private set; }
        public static string Account { get; private set; }
        public static string Password { get; private set; }

        public static uint Voicecontrol { get; private set; }
        public static uint Keyboardcontrol { get; private set; }
        public static uint CanUpLog { get; private set; }
        public static uint Fuzzypoint { get; private set; }


        #region 1.全局公用信息

        /// <summary>
        /// Starts at 1 and is replaced by the manualentry value on Init.
        /// </summary>
        public static uint HasSelfLuRu { get; private set; } = 1;
        

        #endregion

        /// <summary>
        /// Set from the list reply's totalnum, not counted from ShowPlayerList.
        /// </summary>
        public static int PlayerCount { get; private set; } = 0;
        public static Dictionary<uint,PlayerUnit> PlayerDic { get; private set; } = new Dictionary<uint, PlayerUnit>();
        public static List<PlayerUnit> ShowPlayerList { get; private set; } = new List<PlayerUnit>();

        #region 系统登录信息Code(API)
        /// <summary>
        /// 是否医院账户 
        /// </summary>
        /// <returns></returns>
        public static bool IsHospitalAccount()
        {
            // 医院账户类别 0：医院账户，1：厂家账户、2：医生、3：厂家
            if (UserType == 0)
            {
                // Only UserType 0 counts; every other value, known or not, returns false.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 初始化登录信息
        /// </summary>
        /// <param name="mod"></param>
        public static void Init(Model_cmd_login_scuess mod)
        {
            // A null reply leaves every field as it was.
            if (mod == null)
            {
                return;
            }

            UserId = mod.userid;
            Logintime = mod.logintime;
            Faceid = mod.faceid;
            UserState = mod.userstat;
            UserType = mod.usertype;
            LastUpdateTime = mod.updatetime;
            HospitalName = mod.ho_name;
            UserName = mod.realname;
            Telphone = mod.telphone;
            UpdateVersion = mod.updateversion;
            LoginIp = mod.lastloginip;
            Account = mod.account;
            Password = mod.password;

            Voicecontrol = mod.voicecontrol;
            Keyboardcontrol = mod.keyboardcontrol;
            HasSelfLuRu = mod.manualentry;
            CanUpLog = mod.is_msg;
            Fuzzypoint = mod.fuzzypoint;

            // The player collections are recreated only if null, so students loaded before a
            // re-login stay in place.
            if (PlayerDic == null)
            {
                PlayerDic = new Dictionary<uint, PlayerUnit>();
            }
            if (ShowPlayerList == null)
            {
                ShowPlayerList = new List<PlayerUnit>();
            }

            // Runs last, once UserId holds the new value.
            TcpUserRequest.SetUserId(UserId);
        }
        #endregion

        #region 系统个人信息修改Code(TCP)

        /// <summary>
        /// 修改账户姓名
        /// </summary>
        /// <param name="name"></param>
        public static void ChangeUserName(string name)
        {
            // These Change methods only update the cached values; nothing here sends them to the
            // server.
            UserName = name;
        }
        /// <summary>
        /// 修改账户电话
        /// </summary>
        /// <param name="phone"></param>
        public static void ChangeTelPhone(string phone)
        {
            Telphone = phone;
        }
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="password"></param>
        public static void ChangePassword(string password)
        {
            Password = password;
        }
        /// <summary>
        /// 修改画脸
        /// </summary>
        /// <param name="face"></param>
        public static void ChangeFace(uint face)
        {
            Faceid = face;
        }
        /// <summary>
        /// 修改账户系统设置
        /// </summary>
        /// <param name="voicecontrol"></param>
        /// <param name="keyboardcontrol"></param>
        public static void ChangeInputControl(uint voicecontrol, uint keyboardcontrol)
        {
            Voicecontrol = voicecontrol;
            Keyboardcontrol = keyboardcontrol;
            Logger.Log($"ChangeInputControl Voicecontrol:{Voicecontrol},Keyboardcontrol:{Keyboardcontrol}");
        }


        #endregion

        #region 学生数据

        public static void AddPlayer(Model_cmd_peoplelist_over mod)
        {
            if (mod == null)
            {
                return;
            }
            PlayerCount = (int)mod.totalnum;
            // The view list is emptied before the empty check. A reply with no items therefore
            // leaves an empty view but keeps the PlayerDic entries.
            ShowPlayerList.Clear();
            if (mod.itemList.Count == 0)
            {
                return;
            }
            Model_cmd_peoplelist_sucItem item = null;
            for (int i = 0; i < mod.itemList.Count; i++)
            {
                item = mod.itemList[i];
                // Each item goes through AddPlayer(PlayerUnit), so a student already in PlayerDic
                // is updated in place, and that stored instance is what appears in the view.
                AddPlayer(new PlayerUnit(item.peopleid, item.realname, item.telphone,
                    item.traiNnum, item.comtimees, item.trainstatus, item.checkstatus,
                    item.checkdays, item.trainstatus, item.intervalbreaktime, item.lasttraintime));
            }
        }
        public static void AddPlayer(Model_cmd_peopleinfo_suc mod)
        {
            if (mod == null)
            {
                return;
            }
            // By the check below, the entry exists, whether just added or already present. Init
            // then loads the full detail reply into the stored instance.
            AddPlayer(new PlayerUnit(mod));
            var id = mod.peopleid;
            if (PlayerDic.ContainsKey(id))
            {
                PlayerDic[id].Init(mod);
            }         
        }

        public static void AddPlayer(PlayerUnit p)
        {
            AddPlayerDic(p);

            // Uses the dictionary instance rather than p, because when the Pid is already known, p
            // only carries the new values and the stored object is the one kept.
            if (!ShowPlayerList.Contains(PlayerDic[p.Pid]))
            {
                ShowPlayerList.Add(PlayerDic[p.Pid]);
            }
        }
        //仅作字典相关
        public static void AddPlayerDic(PlayerUnit p)
        {
            if (p == null)
            {
                return;
            }
            if (!PlayerDic.ContainsKey(p.Pid))
            {
                PlayerDic.Add(p.Pid, p);
                // A new student the server marks as training (SvrTrainState 1) but with no local
                // training gets its detail and history requested, plus its plan if TrainPlan is
                // empty. It is set to Running at once, without waiting for the replies.
                if(p.SvrTrainState == 1 && !p.IsHaveTraining())
                {
                    new REQ_cmd_peopleinfo_req(p.Pid).Send();
                    if (p.TrainPlan == null || p.TrainPlan.Count == 0)
                    {
                        new REQ_cmd_peopletraininfo_req(p.Pid).Send();
                    }
                    new REQ_cmd_peopletrainoldinfo_req(p.Pid).Send();
                    p.TrainState = TrainState.Running;
                }
                else if(p.SvrTrainState == 0 && p.IsHaveTraining())
                {
                    Logger.Log($"Reset svrTrainState == 0 && IsHaveTraining() so TrainingPlan?.Clear()");
                    ///如果更新时发现学生状态切换为 无训练状态,那么需要删除训练方案列表,才可以保障不发生 学生详情界面出现无与伦比 数据的问题
                    p.TrainingPlan?.Clear();
                }
            }
            else
            {
                // Only new Pids reach the request branch. A known student gets only its base
                // fields reset, even if its server train state changed.
                ChangePlayerBase(p);
            }
        }
        public static void ChangePlayerBase(PlayerUnit p)
        {
            if (p == null || !PlayerDic.ContainsKey(p.Pid))
            {
                Logger.Log(string.Format("p == null || !PlayerDic.ContainsKey(p.Pid) return"));
                return;
            }

            // Copies the incoming base fields onto the stored instance rather than replacing it,
            // so references held in ShowPlayerList stay valid.
            PlayerDic[p.Pid].Reset(p.Pid, p.Name, p.Telphone, p.TraiNnum,
             p.Comtimees, p.SvrTrainState, p.SvrCheckState, p.CheckDays,
             p.TongShiShi, p.Fucou, p.Divide, p.Stere, p.Lasttraintime, p.Intervalbreaktime, p.NraPraPicsize);
        }
        public static PlayerUnit GetPlayerUnit(uint pid)
        {
            // Returns null for an unknown pid instead of throwing.
            PlayerUnit ret = null;
            if (PlayerDic.TryGetValue(pid, out ret))
            {
                return ret;
            }
            else
            {
                return null;
            }
        }

        public static uint GetCurPlayerPlanTime(uint pid)
        {
            GetPlayerUnit(pid);
            return 0;
        }
        public static uint GetCurTrainedTime(uint pid)
        {
            return 0;
        }
        public static int GetCurTrainedPec(uint pid)
        {
            return 0;
        }

        //医生端 待收银台缴费人数
        public static void ReduceTrainNum(uint pid, uint num = 1)
        {
            // An unknown pid is ignored, and the panel is not refreshed.
            var player = GetPlayerUnit(pid);
            if (player == null)
            {
                return;
            }
            player.ReduceTrainNum(num);
            // The refresh is sent only after the count changes, with a null payload.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERMAIN_REFRESH", null);
        }

        #endregion

    }
}
