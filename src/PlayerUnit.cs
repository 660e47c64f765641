/*
 * Holds one person's profile, eye-exam values and training progress, and drives a training session
 * through states 0 (idle), 1 (paused or between items) and 2 (running). TrainPlan is the default
 * plan filled from server replies. TrainingPlan is a working copy whose items are zeroed with
 * ClearSumTime as they finish, so an item with SumTime above zero is still to do. StartTrain,
 * PauseCurTrain and EndTrain move between states and keep elapsed time in BeginTime and
 * CompletedTime, which the progress getters read. Reset reconciles the local session with the
 * server's train state and sends requests when they disagree.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class PlayerUnit
    {
        //人员编号
        public uint Pid { get; private set; }
        //人员姓名
        public string Name { get; private set; }
        //人员电话
        public string Telphone { get; private set; }
        //人员性别
        public string Sex { get; private set; }
        //生日
        public uint Birthday { get; private set; }
        //右眼视力
        public string Lrighteye { get; private set; }
        //左眼视力
        public string Llefteye { get; private set; }
        //检查右眼视力
        public string Jrighteye { get; private set; }
        //检查左眼视力
        public string Jlefteye { get; private set; }
        //左眼等效球镜
        public string Ldc { get; private set; }
        //左眼等效柱镜
        public string Lds { get; private set; }
        //左眼屈光度
        public string Lquguang { get; private set; }
        //右眼屈光度
        public string Rquguang { get; private set; }
        //右眼等效球镜
        public string Rdc { get; private set; }
        //右眼等效柱镜
        public string Rds { get; private set; }
        //瞳距
        public uint Pupillarydis { get; private set; }
        //下颌距
        public uint Jawdis { get; private set; }
        //游戏训练次数
        public uint TraiNnum { get; private set; }
        //胡龙斯通视视标
        public uint TongShiShi { get; private set; }
        //胡龙斯浮抠片
        public uint Fucou { get; private set; }
        //胡龙斯分离片
        public uint Divide { get; private set; }
        //是否有立体视力
        public uint Stere { get; private set; }
        //总训练时常
        private uint mComtimees;
        /// <summary>
        /// Each read and write is logged with the old and new value; ReduceTrainNum adds to it, so
        /// every increment also shows up in the log.
        /// </summary>
        public uint Comtimees
        {
            get
            {
                Logger.Log(string.Format("Comtimees get:{0}", mComtimees));
                return mComtimees;
            }
            set
            {
                Logger.Log(string.Format("Comtimees set old value:{0},new:{1}", mComtimees, value));
                mComtimees = value;
            }
        }
        //当前视力复查状态
        private uint mSvrCheckState;
        /// <summary>
        /// Writing 0 makes SubGameCheckDataManager clear the check data stored under Pid, so Pid
        /// has to be assigned before this property in every constructor and in Reset.
        /// </summary>
        public uint SvrCheckState 
        {
            get
            {
                return mSvrCheckState;
            }
            set
            {
                mSvrCheckState = value;
                if (mSvrCheckState == 0)
                {
                    SQSingleton<SubGameCheckDataManager>.Instance.ClearCheck(Pid);
                }
            }
        }
        // 天数
        public uint CheckDays { get; private set; }

        /// <summary>
        /// Break length in seconds, added to Lasttraintime in NeedBreakTime and compared there with
        /// the current second count from Tool.GetSecondByDateTime.
        /// </summary>
        public uint Intervalbreaktime { get; private set; }

        public uint Lasttraintime { get; private set; }

        //当前是否正处于训练状态
        public uint SvrTrainState { get; private set; }

        public uint OSSightParam { get; private set; }

        public uint ODSightParam { get; private set; }

        public uint OUSightParam { get; private set; }

        public uint Dominanteye { get; private set; }

        public string LevelPos { get; private set; }

        public string VerticalPos { get; private set; }

        public uint RightSort { get; private set; }

        public uint LeftSort { get; private set; }

        public uint EyeSort { get; private set; }

        public uint IsHorizontal { get; private set; }

        public uint IsVertical { get; private set; }

        public uint NraPraPicsize { get; private set; }

        //默认训练方案
        public Dictionary<uint, TrainParamUnit> TrainPlan { get; private set; }
        //当前需要训练方案
        public Dictionary<uint, TrainParamUnit> TrainingPlan { get; private set; }

        //当前训练方案
        public TrainParamUnit CurTrain { get; private set; }
        //当前训练开始时间
        public DateTime BeginTime { get; private set; }

        //已完成时间(秒)
        public uint CompletedTime { get; private set; }

        private int mTrainState;

        /// <summary>
        /// Session state: 0 idle, 1 paused or between items, 2 running. Only state 2 makes
        /// GetCurTrainedTime add the live clock, and IsTraining treats any value above 0 as an
        /// active session.
        /// </summary>
        public int TrainState
        {
            get
            {
                return mTrainState;
            }
            set
            {
                Logger.Log(string.Format("TrainState set old:{0},new:{1}",mTrainState,value));
                mTrainState = value;
            }
        }


        //手环的mac地址
        public string Mac { get; private set; }
        public int ToWorking { get; private set; }


        /// <summary>
        /// Minimal record for an id; Pid is assigned first because the SvrCheckState setter, called
        /// here with 0, clears the check data stored under Pid.
        /// </summary>
        public PlayerUnit(uint id)
        {
            Pid = id;
            Name = "";
            Telphone = "";
            TraiNnum = 0;
            Comtimees = 0;
            SvrTrainState = 0;
            SvrCheckState = 0;
            CheckDays = 0;
            Intervalbreaktime = 0;
            Lasttraintime = 0;
        }
        /// <summary>
        /// Builds a record from list data; a check state of 1 requests the check data of an
        /// interrupted exam, while 0 clears it through the setter.
        /// </summary>
        public PlayerUnit(uint id,string name, string tel, uint traiNnum, uint comtimees, uint svrTrainState, uint checkState, uint checkDays,uint checkstatus,uint intervalbreaktime,uint lasttraintime)
        {
            Logger.Log(string.Format("PlayerUnit id:{0},name:{1},tel:{2},traiNnum:{3},comtimees:{4},svrTrainState:{5},checkState:{6},checkDays:{7},checkstatus:{8},intervalbreaktime:{9},lasttraintime:{10}", id,name,tel,traiNnum,comtimees,svrTrainState,checkState,checkDays,checkstatus,intervalbreaktime,lasttraintime));
            Pid = id;
            Name = name;
            Telphone = tel;
            TraiNnum = traiNnum;
            Comtimees = comtimees;
            SvrTrainState = svrTrainState;
            SvrCheckState = checkState;
            CheckDays = checkDays;
            Intervalbreaktime = intervalbreaktime;
            Lasttraintime = lasttraintime;
            if(SvrCheckState == 1)//正在进行视力检查断线重连
            {
                SQSingleton<SubGameCheckDataManager>.Instance.ReconnectRequestCheckData(Pid);
            }
        }

        /// <summary>
        /// Fills the record from a people-info reply. TrainPlan and TrainingPlan stay null until
        /// InitTrainPlan, InitTrainingPlan, AddChangeTrainPlan or a plan copy creates them.
        /// </summary>
        public PlayerUnit(Model_cmd_peopleinfo_suc mod)
        {
            this.Pid = mod.peopleid;
            this.Name = mod.realname;
            this.Telphone = mod.telphone;
            this.Sex = mod.sex;
            this.Birthday = mod.birthday;
            this.Lrighteye = mod.lrighteye;
            this.Llefteye = mod.llefteye;
            this.Jrighteye = mod.jrighteye;
            this.Jlefteye = mod.jlefteye;
            this.Ldc = mod.ldc;
            this.Lds = mod.lds;
            this.Lquguang = mod.lquguang;
            this.Rquguang = mod.rquguang;
            this.Rdc = mod.rdc;
            this.Rds = mod.rds;
            this.Pupillarydis = mod.pupillarydis;
            this.Jawdis = mod.jawdis;
            this.TraiNnum = mod.trainnum;
            this.Comtimees = mod.comtimees;
            this.SvrTrainState = mod.trainstatus;
            this.SvrCheckState = mod.checkstatus;
            this.CheckDays = mod.checkdays;
            this.TongShiShi = mod.exam_tongshishi;
            this.Fucou = mod.exam_rh_fucou;
            this.Divide = mod.exam_rh_divide;
            this.Stere = mod.exam_stere;
            this.OSSightParam = mod.exam_leftSightParam;
            this.ODSightParam = mod.exam_rightSightParam;
            this.OUSightParam = mod.exam_eyeSightParam;
            this.Dominanteye = mod.dominanteye;
            this.LevelPos = mod.levelpos; 
            this.VerticalPos = mod.verticalpos;
            this.RightSort = mod.rightsort;
            this.LeftSort = mod.leftsort;
            this.EyeSort = mod.eyesort;
            this.IsHorizontal = mod.is_horizontal;
            this.IsVertical = mod.is_vertical;
            this.NraPraPicsize = mod.nra_pra_picsize;
            this.Intervalbreaktime = mod.intervalbreaktime;
        }

        /// <summary>
        /// Applies a check result; a checkstate of 0 also clears the stored check data through the
        /// SvrCheckState setter.
        /// </summary>
        public void UpdateCheckState(uint checkstate, uint checkdays,uint exam_leftSightParam, uint exam_rightSightParam, uint exam_eyeSightParam)
        {
            Logger.Log(string.Format("UpdateCheckState checkstate:{0},checkdays:{1},exam_leftSightParam:{2},exam_rightSightParam:{3},exam_eyeSightParam:{4}",checkstate, checkdays, exam_leftSightParam, exam_rightSightParam, exam_eyeSightParam)); 
            SvrCheckState = checkstate;
            CheckDays = checkdays;
            OSSightParam = exam_leftSightParam;
            ODSightParam = exam_rightSightParam;
            OUSightParam = exam_eyeSightParam;
        }

        /// <summary>
        /// Same as the five-argument overload, but the three sight parameters are left as they are.
        /// </summary>
        public void UpdateCheckState(uint checkstate, uint checkdays)
        {
            Logger.Log(string.Format("UpdateCheckState checkstate:{0},checkdays:{1}", checkstate, checkdays));
            SvrCheckState = checkstate;
            CheckDays = checkdays;         
        }

        /// <summary>
        /// Refreshes the list fields, then reconciles the local session with SvrTrainState as
        /// reported by the server.
        /// </summary>
        public void Reset(uint id, string name, string tel, uint traiNnum, uint comtimees, uint svrTrainState, uint checkState, uint checkDays,uint exam_tongshishi, uint exam_rh_fucou,uint exam_rh_divide,uint exam_stere,uint lasttraintime,uint intervalbreaktime,uint nraPraPicsize)
        {
            Pid = id;
            Name = name;
            Telphone = tel;
            TraiNnum = traiNnum;
            Comtimees = comtimees;
            SvrTrainState = svrTrainState;
            SvrCheckState = checkState;
            CheckDays = checkDays;
            TongShiShi = exam_tongshishi;
            Fucou = exam_rh_fucou;
            Divide = exam_rh_divide;
            Stere = exam_stere;
            Lasttraintime = lasttraintime;
            Intervalbreaktime = intervalbreaktime;
            NraPraPicsize = nraPraPicsize;
            // The server says training is under way but no local item has time left, as after a
            // restart: request the profile, the plans and the in-progress plan, and mark the
            // session running.
            if(SvrTrainState == 1 && !IsHaveTraining())
            {
                new REQ_cmd_peopleinfo_req(id).Send();
                // The default plan is requested only when none is held, so an existing TrainPlan
                // is kept.
                if (TrainPlan == null || TrainPlan.Count == 0)
                {
                    new REQ_cmd_peopletraininfo_req(id).Send();
                }
                new REQ_cmd_peopletrainoldinfo_req(id).Send();
                TrainState = 2;
            }
            else if(SvrTrainState == 0 && IsHaveTraining())
            {
                // The server reports no training while items still have time locally, so the local
                // session is dropped. TrainingPlan is non-null here because IsHaveTraining just
                // returned true.
                Logger.Log(string.Format("Reset svrTrainState == 0 && IsHaveTraining() so TrainingPlan?.Clear()")); 
                CompletedTime = 0;
                TrainState = 0;
                CurTrain = null;
                TrainingPlan.Clear();
            }        
        }

        /// <summary>
        /// Sets the remaining count directly and leaves Comtimees untouched, unlike ReduceTrainNum.
        /// </summary>
        public void ChangeTraiNnum(uint traiNnum)
        {
            TraiNnum = traiNnum;
        }

        /// <summary>
        /// Refreshes profile and exam fields from a people-info reply; a reply for another Pid is
        /// ignored. Unlike the matching constructor it leaves SvrTrainState, SvrCheckState and
        /// CheckDays as they are.
        /// </summary>
        public void Init(Model_cmd_peopleinfo_suc mod)
        {
            if (Pid != mod.peopleid)
            {
                return;
            }
            this.Name = mod.realname;
            this.Telphone = mod.telphone;
            this.Sex = mod.sex;
            this.Birthday = mod.birthday;
            this.Lrighteye = mod.lrighteye;
            this.Llefteye = mod.llefteye; 
            this.Jrighteye = mod.jrighteye;
            this.Jlefteye = mod.jlefteye;
            this.Ldc = mod.ldc;
            this.Lds = mod.lds;
            this.Lquguang = mod.lquguang;
            this.Rquguang = mod.rquguang;
            this.Rdc = mod.rdc;
            this.Rds = mod.rds;
            this.Pupillarydis = mod.pupillarydis;
            this.Jawdis = mod.jawdis;
            this.TraiNnum = mod.trainnum;
            this.Comtimees = mod.comtimees;
            this.TongShiShi = mod.exam_tongshishi;
            this.Fucou = mod.exam_rh_fucou;
            this.Divide = mod.exam_rh_divide;
            this.Stere = mod.exam_stere;
            this.OSSightParam = mod.exam_leftSightParam;
            this.ODSightParam = mod.exam_rightSightParam;
            this.OUSightParam = mod.exam_eyeSightParam;
            this.Dominanteye = mod.dominanteye;
            this.LevelPos = mod.levelpos;
            this.VerticalPos = mod.verticalpos;
            this.RightSort = mod.rightsort;
            this.LeftSort = mod.leftsort;
            this.EyeSort = mod.eyesort;
            this.IsHorizontal = mod.is_horizontal;
            this.IsVertical = mod.is_vertical;
            this.NraPraPicsize = mod.nra_pra_picsize;
            this.Intervalbreaktime = mod.intervalbreaktime;
        }

        /// <summary>
        /// Copies only the exam values and positions carried by a start-train reply.
        /// </summary>
        public void InitParam(Model_cmd_peoplestarttrain_suc mod)
        {
            this.TongShiShi = mod.exam_tongshishi;
            this.Fucou = mod.exam_rh_fucou;
            this.Divide = mod.exam_rh_divide;
            this.Stere = mod.exam_stere;
            this.LevelPos = mod.levelpos;
            this.VerticalPos = mod.verticalpos;
        }
        //初始化训练方案
        public void InitTrainPlan(Model_cmd_peopletraininfo_over mod)
        {
            // A null reply leaves TrainPlan untouched; any other reply replaces it, so an empty
            // item list leaves an empty plan.
            if (mod == null)
            {
                return;
            }
            if(TrainPlan == null)
            {
                TrainPlan = new Dictionary<uint, TrainParamUnit>();
            }
            else
            {
                TrainPlan.Clear();
            }
            //对方没有返回数据
            if (mod.itemList.Count == 0)
            {
                return;
            }

            Model_cmd_peopletraininfo_sucItem item = null;

            for (int i = 0; i < mod.itemList.Count; i++)
            {
                item = mod.itemList[i];
                // The tens digit of traintype selects the kind, so 23 gives 2. Items whose kind
                // matches no case are skipped, and every item goes through AddChangeTrainPlan so
                // the single-slot rule for 20–29 types holds.
                TrainKind kind = (TrainKind)(item.traintype / 10);
                switch (kind)
                {
                    case TrainKind.Adjust:
                        {
                            AddChangeTrainPlan(new AdjustParamUnit(item));
                        }
                        break;
                    case TrainKind.Simultaneously:
                        {
                            AddChangeTrainPlan(new SimultaneouslyParamUnit(item));
                        }
                        break;
                    case TrainKind.RongHe:
                        {
                            AddChangeTrainPlan(new RongHeParamUnit(item));
                        }
                        break;
                    case TrainKind.LiTi:
                        {
                            AddChangeTrainPlan(new LiTiParamUnit(item));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the subclass matching the tens digit of traintype and stores it; any kind other
        /// than the three listed becomes a LiTiParamUnit. Returns whether the type was newly added.
        /// </summary>
        public bool AddChangeTrainPlan(Model_cmd_peopletrainchange_suc mod)
        {
            if (mod == null)
            {
                return false;
            }
            TrainKind kind = (TrainKind)(mod.traintype / 10);
            switch (kind)
            {
                case TrainKind.Adjust:
                    {
                        return AddChangeTrainPlan(new AdjustParamUnit(mod));
                    }
                case TrainKind.Simultaneously:
                    {
                        return AddChangeTrainPlan(new SimultaneouslyParamUnit(mod));
                    }
                case TrainKind.RongHe:
                    {
                        return AddChangeTrainPlan(new RongHeParamUnit(mod));
                    }
                default:
                    {
                        return AddChangeTrainPlan(new LiTiParamUnit(mod));
                    }
            }
        }

        //增加或者更改训练方案
        public bool AddChangeTrainPlan(TrainParamUnit it)
        {
            // The item is stored under its TrainType, replacing any item of the same type; the
            // result is false when something was replaced.
            uint key = it.TrainType;

            if (TrainPlan == null)
            {
                TrainPlan = new Dictionary<uint, TrainParamUnit>();
            }

            bool isNew = true;

            // Types 20–29 share one slot: the first of 21, 22 or 23 found is removed before
            // storing. With 22 held, adding 21 removes 22, stores 21 and returns false; with none
            // of them held it returns true.
            if (key / 10 == 2)
            {
                if (TrainPlan.ContainsKey(21))
                {
                    TrainPlan.Remove(21);
                    isNew = false;
                }
                else if (TrainPlan.ContainsKey(22))
                {
                    TrainPlan.Remove(22);
                    isNew = false;
                }
                else if (TrainPlan.ContainsKey(23))
                {
                    TrainPlan.Remove(23);
                    isNew = false;
                }
                TrainPlan[key] = it;
            }
            else
            {
                if (TrainPlan.ContainsKey(key))
                {
                    isNew = false;
                }
                TrainPlan[key] = it;
            }


            return isNew;
        }

        /// <summary>
        /// Removing an absent type does nothing; TrainPlan must already exist.
        /// </summary>
        public void DelTrainPlan(uint trainType)
        {
            if(TrainPlan.ContainsKey(trainType))
            {
                TrainPlan.Remove(trainType);
            }
        }

        /// <summary>
        /// Returns null for an absent type; TrainPlan must already exist.
        /// </summary>
        public TrainParamUnit GetTrainPlanByType(uint trainType)
        {
            if(TrainPlan.ContainsKey(trainType))
            {
                return TrainPlan[trainType];
            }
            return null;
        }

        //当前是否已经初始化训练参数并且处于开始或者暂停训练状态
        public bool IsTraining()
        {
            // True once a TrainPlan exists and the state is paused or running; it does not check
            // whether any item still has time left.
            Logger.Log(string.Format("IsTraining this.TrainPlan != null:{0},this.TrainPlan.Count:{1},this.TrainState:{2}", this.TrainPlan != null, this.TrainPlan == null?0 : this.TrainPlan.Count, TrainState));
            return this.TrainPlan != null && TrainState > 0;
        }

        //初始化当前训练方案
        public void InitTrainingPlan(Model_cmd_peopletrainoldinfo_over mod)
        {
            // A null reply changes nothing. Otherwise TrainingPlan is replaced, and an empty list
            // leaves it empty without touching TrainState.
            if (mod == null)
            {
                return;
            }
            if (TrainingPlan == null)
            {
                TrainingPlan = new Dictionary<uint, TrainParamUnit>();
            }
            else
            {
                TrainingPlan.Clear();
            }
            //对方没有返回数据
            if (mod.itemList.Count == 0)
            {
                return;
            }

            Model_cmd_peopletrainoldinfo_sucItem item = null;

            for (int i = 0; i < mod.itemList.Count; i++)
            {
                item = mod.itemList[i];
                // Items are stored directly by traintype, so unlike InitTrainPlan several 20–29
                // types may sit side by side; unmatched kinds are skipped.
                TrainKind kind = (TrainKind)(item.traintype / 10);
                switch (kind)
                {
                    case TrainKind.Adjust:
                        {
                            TrainingPlan[item.traintype] = new AdjustParamUnit(item);
                        }
                        break;
                    case TrainKind.Simultaneously:
                        {
                            TrainingPlan[item.traintype] = new SimultaneouslyParamUnit(item);
                        }
                        break;
                    case TrainKind.RongHe:
                        {
                            TrainingPlan[item.traintype] = new RongHeParamUnit(item);
                        }
                        break;
                    case TrainKind.LiTi:
                        {
                            TrainingPlan[item.traintype] = new LiTiParamUnit(item);
                        }
                        break;
                }
            }
            // Setting state 2 before FindCurFirstTrain makes it pick from TrainingPlan, refilling
            // it from TrainPlan if no restored item has time left; BeginTime restarts the live
            // clock.
            TrainState = 2;
            BeginTime = System.DateTime.Now;
            CurTrain = FindCurFirstTrain();
        }

        //判断有没有进行中的训练数据
        public bool IsHaveTraining()
        {
            // True only when some non-null item in TrainingPlan still has SumTime above 0.
            // EndTrain zeroes finished items, so a session whose items have all ended counts as
            // over.
            if(TrainingPlan == null || TrainingPlan.Count == 0)
            {
                if(TrainingPlan != null)
                {
                    Logger.Log(string.Format("IsHaveTraining TrainingPlan.Count:{0}",TrainingPlan.Count));
                }
                Logger.Log(string.Format("IsHaveTraining TrainingPlan == null || TrainingPlan.Count == 0 return false"));
                return false;
            }

            foreach(KeyValuePair<uint,TrainParamUnit> item in TrainingPlan)
            {
                if(item.Value != null)
                {
                    Logger.Log(string.Format("IsHaveTraining item.Value.SumTime:{0}",item.Value.SumTime));
                    if(item.Value.SumTime > 0)
                    {
                        return true;
                    }

                }
            }
            Logger.Log(string.Format("IsHaveTraining all over return false"));
            return false;
        }

        public bool IsHaveCheck()
        {
            // Asks SubGameCheckDataManager whether check parameters are held for Pid.
            return SQSingleton<SubGameCheckDataManager>.Instance.HadCheckParam(Pid);
        }

        //把训练方案拷贝到当前训练方案
        void CopyTrainPlanToTrainingPlan()
        {
            // Rebuilds TrainingPlan from TrainPlan with new objects, so ClearSumTime on a working
            // item leaves the default plan's SumTime intact. With an empty TrainPlan the result is
            // an empty TrainingPlan.
            if(TrainingPlan == null)
            {
                TrainingPlan = new Dictionary<uint, TrainParamUnit>();
            }
            else
            {
                TrainingPlan.Clear();
            }

            if(TrainPlan == null || TrainPlan.Count == 0)
            {
                Logger.LogError("训练数据异常=========================================================================================>");
               
                return;
            }

            int kind;

            foreach (KeyValuePair<uint, TrainParamUnit> item in TrainPlan)
            {
               // Kind is the tens digit of TrainType, 1 to 4. Each cast needs the item's class to
               // agree with its kind, and kinds outside 1–4 are not copied.
               kind = item.Value.GetTrainKind();
                switch(kind)
                {
                    case 1:
                        {
                            TrainingPlan[item.Key] = new AdjustParamUnit(
                                item.Value.Pid,
                                item.Value.Sort,
                                item.Value.TrainType,
                                item.Value.SumTime,
                                item.Value.LevelPos,
                                item.Value.VerticalPos,
                                (item.Value as AdjustParamUnit).EyeNMT,
                                (item.Value as AdjustParamUnit).PPicSize,
                                (item.Value as AdjustParamUnit).NPicSize,
                                (item.Value as AdjustParamUnit).SightingMarkType,
                                (item.Value as AdjustParamUnit).LeftEyePositive,
                                (item.Value as AdjustParamUnit).LeftEyeNegative,
                                (item.Value as AdjustParamUnit).RightEyePositive,
                                (item.Value as AdjustParamUnit).RightEyeNegative,
                                (item.Value as AdjustParamUnit).ResponseTime,
                                (item.Value as AdjustParamUnit).LockSightingMarkSize,
                                (item.Value as AdjustParamUnit).LockGlass,
                                (item.Value as AdjustParamUnit).StepSpan,
                                (item.Value as AdjustParamUnit).PicsizeType);
                            
                            
                        }
                        break;
                    case 2:
                        {
                            TrainingPlan[item.Key] = new SimultaneouslyParamUnit(
                                item.Value.Pid,
                                item.Value.Sort,
                                item.Value.TrainType,
                                item.Value.SumTime,
                                item.Value.LevelPos,
                                item.Value.VerticalPos,
                                (item.Value as SimultaneouslyParamUnit).EyeNMT,
                                (item.Value as SimultaneouslyParamUnit).PicSize,
                                (item.Value as SimultaneouslyParamUnit).StimulateBackground,
                                (item.Value as SimultaneouslyParamUnit).AlternateFlashingTime,
                                (item.Value as SimultaneouslyParamUnit).IsFlash,
                                (item.Value as SimultaneouslyParamUnit).Iinhibitionarg);
                        }
                        break;
                    case 3:
                        {
                            TrainingPlan[item.Key] = new RongHeParamUnit(
                                item.Value.Pid,
                                item.Value.Sort,
                                item.Value.TrainType,
                                item.Value.SumTime,
                                item.Value.LevelPos,
                                item.Value.VerticalPos,
                                (item.Value as RongHeParamUnit).EyeNMT,
                                (item.Value as RongHeParamUnit).PicSize,
                                (item.Value as RongHeParamUnit).FusionType,
                                (item.Value as RongHeParamUnit).Divide,
                                (item.Value as RongHeParamUnit).FuCou,
                                (item.Value as RongHeParamUnit).SightingMarkType,
                                (item.Value as RongHeParamUnit).Speed,
                                (item.Value as RongHeParamUnit).FusionTrainType);
                        }
                        break;
                    case 4:
                        {
                            TrainingPlan[item.Key] = new LiTiParamUnit(
                                item.Value.Pid,
                                item.Value.Sort,
                                item.Value.TrainType,
                                item.Value.SumTime,
                                item.Value.LevelPos,
                                item.Value.VerticalPos,
                                (item.Value as LiTiParamUnit).EyeNMT,
                                (item.Value as LiTiParamUnit).SightingMarkType,
                                (item.Value as LiTiParamUnit).Stere);
                        }
                        break;
                }
            }
        }
        //查找第一个需要训练的项目
        public TrainParamUnit FindCurFirstTrain()
        {
            // Returns the item with the lowest Sort, with the first one met winning ties, or null
            // if TrainPlan is empty.
            TrainParamUnit train = null;
            if (TrainPlan == null || TrainPlan.Count == 0)
            {
                Logger.LogError("训练方案数据异常！！！");
                return null;
            }

            // When idle, this previews the first item of the default plan whatever its SumTime.
            if(TrainState == 0)
            {
                foreach (KeyValuePair<uint, TrainParamUnit> item in TrainPlan)
                {
                    if (train == null)
                    {
                        train = item.Value;
                    }
                    if (train != null && train.Sort > item.Value.Sort)
                    {
                        train = item.Value;
                    }
                }
            }
            else
            {
                // Otherwise the working plan is refilled when nothing is left, then the lowest
                // Sort among items with time left is picked. Sort 1 with SumTime 0 and Sort 2 with
                // 600 gives the Sort 2 item; if every item has 0 the result is null.
                if(!IsHaveTraining())
                {
                    CopyTrainPlanToTrainingPlan();
                }
                foreach (KeyValuePair<uint, TrainParamUnit> item in TrainingPlan)
                {
                    if (train == null && item.Value.SumTime > 0)
                    {
                        train = item.Value;
                    }
                    if (train != null && train.Sort > item.Value.Sort && item.Value.SumTime > 0)
                    {
                        train = item.Value;
                    }
                }
            }
            

            return train;
        }
        //开始或者继续当前训练
        public void StartTrain()
        {
            // An idle start with no leftover items takes a fresh copy; a paused or restored
            // session keeps its partly finished TrainingPlan.
            if(TrainState == 0 && !IsHaveTraining())
            {
                //复制一份当前训练参数，用于实际训练使用
                CopyTrainPlanToTrainingPlan();
            }

            // BeginTime marks the start of this running stretch; earlier stretches are already
            // added into CompletedTime.
            TrainState = 2;
            BeginTime = System.DateTime.Now;
            CurTrain = FindCurFirstTrain();
        }
        //获取当前训练名字
        public string GetCurTrainName()
        {
            // Empty when no item is current; otherwise the kind name derived from TrainType.
            if (CurTrain == null)
            {
                return string.Empty;
            }
            return CurTrain.GetTrainKindName();
        }
        //减少次数
        public void ReduceTrainNum(uint num = 1)
        {
            // TraiNnum is clamped at 0 instead of wrapping, but Comtimees always grows by the full
            // num. TraiNnum 1 with num 2 gives 0, and Comtimees rises by 2.
            if (TraiNnum >= num)
            {
                TraiNnum -= num;
            }
            else
            {
                TraiNnum = 0;
            }
            Comtimees += num;
        }
        //暂停当前
        public void PauseCurTrain()
        {
            // Adds the whole seconds since BeginTime to CompletedTime, dropping the fraction, so
            // 95.8 s of running adds 95. It expects a running stretch begun by StartTrain, since
            // BeginTime is not reset here.
            TrainState = 1;

            CompletedTime += (uint)((System.DateTime.Now - BeginTime).Ticks / System.TimeSpan.TicksPerSecond);
        }

        public void EndTrain()
        {
            // Ends the current item: zeroing its SumTime removes it from the items that
            // IsHaveTraining and FindCurFirstTrain consider.
            CompletedTime = 0;
            if (CurTrain != null)
            {
                CurTrain.ClearSumTime();
            }
            //初始化下一个训练
            if (IsHaveTraining())
            {
                // The next item is selected but left in state 1, so its clock starts only on the
                // next StartTrain.
                CurTrain = FindCurFirstTrain();
                TrainState = 1;
            }
            else
            {
                this.CurTrain = null;
                this.CompletedTime = 0;
                this.TrainState = 0;
            }
            
        }
        //结束所有未结束的训练
        public void EndAllTrain()
        {
            Logger.Log("结束所有训练===============================>");
            UserManager.ReduceTrainNum(this.Pid, 1);
            // Drops all local session state and sets SvrTrainState to 0 without waiting for a
            // server reply.
            this.CompletedTime = 0;
            this.TrainState = 0;
            this.CurTrain = null;
            // Skipped if TrainingPlan was never created.
            this.TrainingPlan?.Clear();

            this.SvrTrainState = 0;
        }
        
        public void ReSetTrainState(int state, int trainType,uint tm)
        {
            // Restores a session after reconnecting. StartTrain builds TrainingPlan and resets
            // BeginTime, then the server's state replaces the one StartTrain set. If trainType is
            // in TrainingPlan it becomes CurTrain with tm seconds done; otherwise CurTrain stays
            // as StartTrain chose and CompletedTime is unchanged.
            Logger.Log("重进后同步训练状态==========> state = " + state + " trainType = " + trainType+ " tm = "+tm);
            StartTrain();
            this.TrainState = state;
            if (this.TrainingPlan.ContainsKey((uint)trainType))
            {
                this.CurTrain = this.TrainingPlan[(uint)trainType];
                this.CompletedTime = tm;
            }
        }

        //获取当前训练完成度
        public int GetCurTrainPec()
        {
            if(CurTrain == null)
            {
                return 0;
            }
            uint sumTime = CurTrain.SumTime;
            // SumTime is 0 after ClearSumTime, so the item counts as complete. For example, 90 s
            // done of 300 gives 30, capped at 100.
            if (sumTime == 0)
            {
                return 100;
            }
            // Multiplying before dividing keeps whole-percent precision in integer arithmetic.
            int tmp = (int)(GetCurTrainedTime() * 100 / sumTime );
            if(tmp > 100)
            {
                return 100;
            }
            return tmp;
        }

        public uint GetCurTrainedTime()
        {
            if (CurTrain == null)
            {
                return 0;
            }
            // Done time is the stored seconds plus, while running, the seconds since BeginTime; 90
            // stored and 30 s since resuming gives 120.
            uint target = CompletedTime;

            if (TrainState == 2)//当前是训练状态，时间一直在增加
            {
                target += (uint)((System.DateTime.Now - BeginTime).Ticks / System.TimeSpan.TicksPerSecond);
            }

            return target;
        }
        //获取当前家长训练剩余时长
        public string GetCurTrainedTimeLeftStr()
        {
            if (CurTrain == null)
            {
                return "0秒";
            }
            // SumTime and the elapsed time are uint, so an overrun wraps; the int cast turns it
            // negative, so 300 − 310 becomes −10, which is clamped to 0.
            int left = (int)(CurTrain.SumTime - GetCurTrainedTime());
            if (left < 0)
            {
                left = 0;
            }
            return GameTool.sec_to_ms_unit(left);
        }
        
        public void SetMac(string mac)
        {
            Mac = mac;
        }

        public void SetToWorking(int toWorking)
        {
            ToWorking = toWorking;
        }

        public void UpdatePJ(uint pupillarydis, uint jawdis)
        {
            Pupillarydis = pupillarydis;
            Jawdis = jawdis;
        }

        public int NeedBreakTime()
        {
            // Minutes of break still owed: the end of the break (Lasttraintime plus
            // Intervalbreaktime) minus the current second count, divided by 60 with truncation.
            // 1000 + 1800 − 1600 = 1200 seconds gives 20.
            return (int)(Lasttraintime + Intervalbreaktime - Tool.GetSecondByDateTime(System.DateTime.Now)) / 60;
        }
    }
}
