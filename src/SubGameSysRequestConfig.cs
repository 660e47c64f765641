/*
 * Defines serializable data classes that carry settings, live state and results for the vision
 * training and check sub-games. They form four groups, each with its own base class. Result
 * records derive from SubGameCheckSaveBaseData and pass it only a ushort game type. Parameter
 * records derive from SubGameBaseTrainingParam, whose constructor fills nine common fields before
 * each subclass copies its own. Runtime state records derive from SubGameSysBaseData, which stores
 * a GAME_TYPE_ENUM as ushort next to a game id and symbol direction, and request records derive
 * from SubGameSysARequestBaseData. No method validates or converts a value, so the serialized
 * shape is exactly the public field list.
 */
using System;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Result record for the adjust check. The constructor forwards only the game type, so every
    /// count below stays 0 and every time string stays null until the caller assigns it directly.
    /// </summary>
    [Serializable]
    public class SubGameAdjustCheckSaveData : SubGameCheckSaveBaseData
    {

        /// <summary>
        /// The adjust capability is kept as three separate values: left eye, right eye and both
        /// eyes. Nothing here derives one of them from the others.
        /// </summary>
        public uint LeftAdjustCPM;	            // 单眼调节能力
        public uint RightAdjustCPM;
        public uint BothAdjustCPM;         // 双眼调节能力
        /// <summary>
        /// Correctness is split by eye and by sign, giving six counters: Pos and Neg for the left
        /// eye, the right eye and both eyes.
        /// </summary>
        public uint LeftPosCorrect;         	// 单眼调节正确率
        public uint LeftNegCorrect;
        public uint RightPosCorrect;
        public uint RightNegCorrect;
        public uint EyesPosCorrect;           		// 双眼调节正确率
        public uint EyesNegCorrect;
        /// <summary>
        /// Average response times are stored as text, so a reader must parse the number back. The
        /// format and decimal separator are whatever the writer used.
        /// </summary>
        public string LeftPosAveResTime;	//double
        public string LeftNegAveResTime;
        public string RightPosAveResTime;
        public string RightNegAveResTime;
        public string BothPosAveResTime;
        public string BothNegAveResTime;
        /// <summary>
        /// RightSort, LeftSort and EyeSort share names with rightSort, leftSort and eyeSort on
        /// SubGameAdjustCheckParam. Nothing links them, so copying values between the two is the
        /// caller's job.
        /// </summary>
        public uint RightSort;
        public uint LeftSort;
        public uint EyeSort;
        public uint Adjusttime;

        /// <summary>
        /// Only the game type reaches the base class. Every result field keeps its default until it
        /// is assigned afterwards.
        /// </summary>
        public SubGameAdjustCheckSaveData(ushort gametype) : base(gametype)
        {
        }
        
        
    }
    
    /// <summary>
    /// Simultaneous-vision check result with a single unsigned reading. It has no setter, so
    /// callers assign exam_tongshishi directly.
    /// </summary>
    [Serializable]
    public class SubGameSimultaneousCheckSaveData:SubGameCheckSaveBaseData
    {
        public uint exam_tongshishi; //同时视

        public SubGameSimultaneousCheckSaveData(ushort gametype) : base(gametype)
        {
        }
    }

    /// <summary>
    /// Eye-position check result. The positions are strings and the fixed flags are unsigned
    /// integers, and each field has a one-line setter that assigns with no range or null check.
    /// </summary>
    [Serializable]
    public class SubGameEyePosCheckSaveData : SubGameCheckSaveBaseData
    {
        public string levelpos;     //水平位置
        public string verticalpos;    //垂直位置
        /// <summary>
        /// Both flags are uint rather than bool, so whatever value the setter receives is stored
        /// unchanged, not only 0 or 1.
        /// </summary>
        public uint is_horizontal;    //水平是否固定
        public uint is_vertical;    //垂直是否固定

        public SubGameEyePosCheckSaveData(ushort gametype) : base(gametype)
        {
        }

        public void Setlevelpos(string v)
        {
            levelpos = v;
        }

        public void Setverticalpos(string v)
        {
            verticalpos = v;
        }

        public void SetIsHorizontal(uint v)
        {
            is_horizontal = v;
        }
        
        /// <summary>
        /// This method writes is_vertical; the trailing s exists only in the method name.
        /// </summary>
        public void SetIsVerticals(uint v)
        {
            is_vertical = v;
        }
    }
    
    /// <summary>
    /// Blend check result: two groups of three readings sharing the suffixes FL, MH and HF, plus a
    /// range type.
    /// </summary>
    [Serializable]
    public class SubGameBlendCheckSaveData:SubGameCheckSaveBaseData
    {
        public uint  exam_rh_divide_FL; //分开
        public uint  exam_rh_divide_MH; //分开
        public uint  exam_rh_divide_HF; //分开
        public uint  exam_rh_fucou_FL;  //复视
        public uint  exam_rh_fucou_MH;  //复视
        public uint  exam_rh_fucou_HF;  //复视
        public uint rhpictype;//范围类型

        public SubGameBlendCheckSaveData(ushort gametype) : base(gametype)
        {
        }

        /// <summary>
        /// For each group the arguments arrive in MH, FL, HF order, unlike the FL, MH, HF order in
        /// which the fields are declared. Each value is matched by name below. For example,
        /// SetData(1, 2, 3, 4, 5, 6, 0) gives divide_MH=1, divide_FL=2, divide_HF=3, fucou_MH=4,
        /// fucou_FL=5, fucou_HF=6 and rhpictype=0. All seven are uint, so swapped arguments still
        /// compile.
        /// </summary>
        public void SetData(uint fkmh, uint fkfl, uint fkhf, uint fcmh, uint fcfl ,uint fchf,uint rhpictype)
        {
            exam_rh_divide_MH = fkmh;
            exam_rh_divide_FL = fkfl;
            exam_rh_divide_HF = fkhf;
            exam_rh_fucou_MH = fcmh ;
            exam_rh_fucou_FL =fcfl;
            exam_rh_fucou_HF = fchf;
            // The parameter has the same name as the field, so this. is required; without it the
            // parameter would be assigned to itself and the field would stay 0.
            this.rhpictype = rhpictype;
        }
    }

    /// <summary>
    /// Stereo check result holding one unsigned value, set either through SetStere or directly.
    /// </summary>
    [Serializable]
    public class SubGameStereoCheckSaveData:SubGameCheckSaveBaseData
    {
        public uint Stere; //立体

        public SubGameStereoCheckSaveData(ushort gametype) : base(gametype)
        {
        }

        public void SetStere(uint v)
        {
            Stere = v;
        }
    }

    /// <summary>
    /// NRA/PRA check result. Each of the five fields has its own plain setter, so any subset may be
    /// filled and the rest remain 0.
    /// </summary>
    [Serializable]
    public class SubGameNRAPRACheckSaveData:SubGameCheckSaveBaseData
    {
        public uint NRA; //nra检查结果（视标大小）
        public uint PRA; //pra检查结果（视标大小）
        public uint ExamNraPic;
        public uint ExamPraPic;
        public uint NraPraPicsize;
        
        public SubGameNRAPRACheckSaveData(ushort gametype) : base(gametype)
        {
        }

        public void SetNRA(uint v)
        {
            NRA = v;
        }
        public void SetPRA(uint v)
        {
            PRA = v;
        }

        public void SetExamNraPic(uint v)
        {
            ExamNraPic = v;
        }

        public void SetExamPraPic(uint v)
        {
            ExamPraPic = v;
        }
        public void SetNraPraPicsize(uint v)
        {
            NraPraPicsize = v;
        }
        
    }
    
    
        
    /// <summary>
    /// Describes one game within a training kind. GameType and GameId are uint here, whereas
    /// SubGameBaseTrainingParam holds them as ushort.
    /// </summary>
    [Serializable]
    public class SubGameTrainingKindGameInfoData
    {
        public uint GameType;
        public uint GameId;
        public string GameName;

        /// <summary>
        /// Fills all three fields and returns the same instance, so it can be chained straight off
        /// the constructor. For example, new SubGameTrainingKindGameInfoData().SetData(2, 7, name)
        /// returns an object with GameType 2, GameId 7 and that name.
        /// </summary>
        public SubGameTrainingKindGameInfoData SetData(uint gametype,uint gameid,string gamename)
        {
            GameType = gametype;
            GameId = gameid;
            GameName = gamename;
            return this;
        }
    }
    
    
    
    /// <summary>
    /// Common parameters shared by every training and check parameter class. Each subclass passes
    /// these nine values to this constructor and then copies its own.
    /// </summary>
    [Serializable]
    public class SubGameBaseTrainingParam 
    {
        public uint PeopleId;//用户ID
        public ushort GameType;//游戏类型
        public ushort GameId;//游戏ID
        /// <summary>
        /// GameType, GameId and GameTotalSecond are ushort, so each is limited to 0–65535. A caller
        /// holding a larger int must cast, and an unchecked cast would wrap, so 65536 seconds
        /// becomes 0.
        /// </summary>
        public ushort GameTotalSecond;//游戏时间
        /// <summary>
        /// Distances are whole numbers only, so any fraction is already dropped before the value
        /// reaches this class.
        /// </summary>
        public uint Pupillarydis;//瞳距（整数）
        public uint  Jawdis;//下颌距（整数）
        /// <summary>
        /// The keyboard, voice and demo switches are uint flags, not bool. Nothing here restricts
        /// them to 0 or 1.
        /// </summary>
        public uint Keyboardcontrol;//键盘控制
        public uint Voicecontrol;//音频控制
        public uint IsWatchDemo;

        /// <summary>
        /// Copies each argument into its field without checking it. Because most arguments are
        /// uint, a misplaced argument at a call site compiles without error.
        /// </summary>
        public SubGameBaseTrainingParam(uint pid,ushort gameType, ushort gameId, ushort totalSecond, uint pupillarydis, uint jawdis,uint keyboardControl,uint voiceControl, uint isWatchDemo)
        {
            PeopleId = pid;
            GameType = gameType;
            GameId = gameId;
            GameTotalSecond = totalSecond;
            Pupillarydis = pupillarydis;
            Jawdis = jawdis;
            Keyboardcontrol = keyboardControl;
            Voicecontrol = voiceControl;
            IsWatchDemo = isWatchDemo;
        }
    }
    
    /// <summary>
    /// Parameters for the adjust pre-check: the four per-eye positive and negative values plus one
    /// base sight value for both eyes.
    /// </summary>
    [Serializable]
    public class SubGameAdjustCheckPreParam:SubGameBaseTrainingParam
    {
        public uint LefteyePositive;        // 左眼判别步长 30%~200%
        public uint LefteyeNegative;         // 左眼正负比例 30%~200%
        public uint RighteyePositive;         // 右眼判别步长 30%~200%
        public uint RighteyeNegative;
        public uint exam_eyeSightParam; // 基础视力

        /// <summary>
        /// The base arguments come first and isWatchDemo comes last. The uint values in between
        /// must be given in exactly this positional order.
        /// </summary>
        public SubGameAdjustCheckPreParam(uint pid,ushort gameType, ushort gameId, ushort totalSecond, uint pupillarydis, uint jawdis,uint keyboardControl,uint voiceControl, uint lefteyePositive, uint lefteyeNegative, uint righteyePositive, uint righteyeNegative,
            uint sightingMarkSize, uint exam_eyeSightParam, uint isWatchDemo) : base(pid,gameType, gameId, totalSecond, pupillarydis, jawdis,keyboardControl,voiceControl, isWatchDemo)
        {
            LefteyePositive = lefteyePositive;
            LefteyeNegative = lefteyeNegative;
            RighteyePositive = righteyePositive;
            RighteyeNegative = righteyeNegative;
            this.exam_eyeSightParam = exam_eyeSightParam;
        }
    }
    
    /// <summary>
    /// Full adjust-check parameters. They add separate left, right and binocular base sight values
    /// and three sort values to the pre-check set.
    /// </summary>
    [Serializable]
    public class SubGameAdjustCheckParam:SubGameBaseTrainingParam
    {
        public uint LefteyePositive;        // 左眼判别步长 30%~200%
        public uint LefteyeNegative;         // 左眼正负比例 30%~200%
        public uint RighteyePositive;         // 右眼判别步长 30%~200%
        public uint RighteyeNegative;
        public uint exam_leftSightParam; // 左眼基础视力
        public uint exam_rightSightParam; // 右眼基础视力
        public uint exam_eyeSightParam; // 基础视力
        public uint rightSort;
        public uint leftSort;
        public uint eyeSort;

        /// <summary>
        /// Sight values are taken in left, right, both order, but sort values in right, left, eye
        /// order. With twenty mostly uint arguments, a value in the wrong slot goes unnoticed by
        /// the compiler.
        /// </summary>
        public SubGameAdjustCheckParam(uint pid,ushort gameType, ushort gameId, ushort totalSecond, uint pupillarydis, uint jawdis,uint keyboardControl,uint voiceControl, uint lefteyePositive, uint lefteyeNegative, uint righteyePositive, uint righteyeNegative, 
            uint sightingMarkSize, uint exam_leftSightParam, uint exam_rightSightParam, uint exam_eyeSightParam, uint rightSort, uint leftSort,uint eyeSort, uint isWatchDemo) : base(
            pid,gameType, gameId, totalSecond, pupillarydis, jawdis,keyboardControl,voiceControl, isWatchDemo)
        {
            LefteyePositive = lefteyePositive;
            LefteyeNegative = lefteyeNegative;
            RighteyePositive = righteyePositive;
            RighteyeNegative = righteyeNegative;
            this.exam_leftSightParam = exam_leftSightParam;
            this.exam_rightSightParam = exam_rightSightParam;
            this.exam_eyeSightParam = exam_eyeSightParam;
            this.rightSort = rightSort;
            this.leftSort=leftSort;
            this.eyeSort = eyeSort;
        }
    }
    
    /// <summary>
    /// Adjust training parameters: per-eye values, positive and negative sighting-mark sizes, eye
    /// order, mark type, response time, fixed-size settings, step span and size mode.
    /// </summary>
    [Serializable]
    public class SubGameAdjustTrainingParam:SubGameBaseTrainingParam
    {
        public uint LefteyePositive;        // 左眼判别步长 30%~200%
        public uint LefteyeNegative;         // 左眼正负比例 30%~200%
        public uint RighteyePositive;         // 右眼判别步长 30%~200%
        public uint RighteyeNegative;
        public uint PSightingMarkSize;           // 正号视标大小：‘0.001_2.0’.. ..10个等级
        public uint NSightingMarkSize;        // 负号视标大小：‘0.001_2.0’....10个等级
        public uint EyeNMT;     //顺序则是PN双眼，NP双眼，P左NP右，P左N右，N左P右，NP左，PN左，NP右，PN右
        public uint SightingMarkType; //视标类型 1汉字    2符号
        public uint ResponseTime;           // 反应时间（秒数，整型）     5.0
        public uint LockSightingMarkSize;         // 固定大小视标：‘0.001_2.0’个等级
        public uint LockGlass;         // 固定大小视标2眼
        public uint StepSpan; //单双眼    拉开镜片差距
        public uint Picsizetype;//视标大小模式

        /// <summary>
        /// Here isWatchDemo is the second-to-last argument, before picsizetype, rather than the
        /// last as in most sibling parameter classes. Both are uint, so swapping them compiles.
        /// </summary>
        public SubGameAdjustTrainingParam(uint pid,ushort gameType, ushort gameId, ushort totalSecond, uint pupillarydis, uint jawdis,uint keyboardControl,uint voiceControl, uint lefteyePositive, uint lefteyeNegative, uint righteyePositive, uint righteyeNegative, 
            uint psightingMarkSize, uint nsightingMarkSize, uint eyeNMT, uint sightingMarkType,uint responseTime,uint lockSightingMarkSize,uint lockGlass, uint stepSpan, uint isWatchDemo, uint picsizetype) : base(
            pid,gameType, gameId, totalSecond, pupillarydis, jawdis,keyboardControl,voiceControl, isWatchDemo)
        {
            LefteyePositive = lefteyePositive;
            LefteyeNegative = lefteyeNegative;
            RighteyePositive = righteyePositive;
            RighteyeNegative = righteyeNegative;
            PSightingMarkSize = psightingMarkSize;
            NSightingMarkSize = nsightingMarkSize;
            EyeNMT = eyeNMT;
            SightingMarkType = sightingMarkType;
            ResponseTime = responseTime;
            LockSightingMarkSize = lockSightingMarkSize;
            LockGlass = lockGlass;
            StepSpan = stepSpan;
            Picsizetype = picsizetype;
        }
    }
    
    /// <summary>
    /// Simultaneous training parameters covering eye switching, background flicker, picture size,
    /// dominant eye, the two positions and a flash switch.
    /// </summary>
    [Serializable]
    public class SubGameSimultaneousTrainingParam:SubGameBaseTrainingParam
    {
        public uint eyeChoose;//交换方式
        public uint isFlickerBg;//是否闪烁背景
        public uint FlickerTime;//背景闪烁速度
        public uint PicSize;//图片大小
        public uint Dominanteye;//优势眼切换
        public string LevelPos; //水平位置 0否 1是
        public string VerticalPos; //垂直位置（垂直位置）
        public uint IsFlash;//闪亮参数开关

        /// <summary>
        /// levelPos and verticalPos come right after the base arguments, although the fields list
        /// them later. Being strings, they cannot be silently swapped with the uint options that
        /// follow.
        /// </summary>
        public SubGameSimultaneousTrainingParam(uint pid, ushort gameType, ushort gameId, ushort totalSecond, uint pupillarydis, uint jawdis, uint keyboardControl, uint voiceControl, 
            string levelPos, string verticalPos, uint eyeChoose, uint isFlickerBg, uint FlickerTime, uint PicSize, uint dominanteye, uint IsFlash, uint isWatchDemo) : base(pid, gameType, gameId, totalSecond, pupillarydis, jawdis, keyboardControl, voiceControl, isWatchDemo)
        {
            this.eyeChoose = eyeChoose;
            this.isFlickerBg = isFlickerBg;
            this.FlickerTime = FlickerTime;
            this.PicSize = PicSize;
            Dominanteye = dominanteye;
            LevelPos = levelPos;
            VerticalPos = verticalPos;
            this.IsFlash = IsFlash;
        }
    }
    
    
    /// <summary>
    /// Scieropia training parameters. All five added fields are ushort, whereas most sibling
    /// parameter classes use uint.
    /// </summary>
    [Serializable]
    public class SubGameScieropiaTrainingParam:SubGameBaseTrainingParam
    {
        public ushort Jlefteye; //左眼最近距离   新增参数
        public ushort Jrighteye;//右眼最近距离   新增参数
        public ushort GlassIndexLeft;//左眼镜片     新增参数
        public ushort GlassIndexRight;//右眼镜片    新增参数
        public ushort ESizeIndex;//视标大小          新增参数

        public SubGameScieropiaTrainingParam(uint pid,ushort gameType, ushort gameId, ushort totalSecond, uint pupillarydis, uint jawdis,uint keyboardControl,uint voiceControl,ushort jlefteye, ushort jrighteye, ushort glassIndexLeft,ushort glassIndexRight,ushort eSizeIndex, uint isWatchDemo) : base(pid,gameType, gameId, totalSecond, pupillarydis, jawdis,keyboardControl,voiceControl, isWatchDemo)
        {
            Jlefteye = jlefteye;
            Jrighteye = jrighteye;
            GlassIndexLeft = glassIndexLeft;
            GlassIndexRight = glassIndexRight;
            ESizeIndex = eSizeIndex;
        }
    }
    
    
    /// <summary>
    /// Exam training parameters covering fucou, divide, near, mark size, RH value, positions, mark
    /// type, movement speed and fusion training type.
    /// </summary>
    [Serializable]
    public class SubGameExamTrainingParam:SubGameBaseTrainingParam
    {
        public uint Fucou;//复制开关
        public uint Divide;//分开是否固定
        public uint isNear;//是否近分开
        public uint ESize;//ESize大小
        public uint ExamRH;//RHPara参数
        public string LevelPos; //水平位置
        public string VerticalPos; //垂直位置
        public uint SightingMarkType;//视标类型
        public uint Speed;//移动速度
        public uint Fusiontraintype;//融合训练方式

        /// <summary>
        /// The call order differs from the field order. The two positions come first, then Fucou,
        /// Divide, isNear, esize, examRH and sightingmarktype, then isWatchDemo, and finally speed
        /// and fusiontraintype.
        /// </summary>
        public SubGameExamTrainingParam(uint pid,ushort gameType, ushort gameId, ushort totalSecond, uint pupillarydis, uint jawdis,uint keyboardControl,uint voiceControl, string levelPos, string verticalPos,uint Fucou,
            uint Divide,uint isNear,uint esize,uint examRH,uint sightingmarktype, uint isWatchDemo,uint speed,uint fusiontraintype) : base(pid,gameType, gameId, totalSecond, pupillarydis, jawdis,keyboardControl,voiceControl, isWatchDemo)
        {
            this.Fucou = Fucou;
            this.Divide = Divide;
            this.isNear = isNear;
            ESize = esize;
            ExamRH = examRH;
            LevelPos = levelPos;
            VerticalPos = verticalPos;
            this.SightingMarkType = sightingmarktype;
            this.Speed = speed;
            this.Fusiontraintype = fusiontraintype;
        }
    }
    
    [Serializable]
    public class SubGameStereoTrainingParam:SubGameBaseTrainingParam
    {
        public uint Stere;//立体可调参数    15秒固定45%
        public uint isNear;//近距离开关
        public uint Sightingmarktype;//视标类型开关

        /// <summary>
        /// this. is needed for Stere and isNear because those parameters share their field names
        /// exactly. SightingMarkType differs from the field Sightingmarktype only in case, so it is
        /// assigned without this.
        /// </summary>
        public SubGameStereoTrainingParam(uint pid,ushort gameType, ushort gameId, ushort totalSecond, uint pupillarydis, uint jawdis, uint keyboardControl, uint voiceControl, uint Stere, uint isNear, uint SightingMarkType,uint isWatchDemo) : base(pid,gameType, gameId, totalSecond, pupillarydis, jawdis,keyboardControl,voiceControl,isWatchDemo)
        {
            this.Stere = Stere;
            this.isNear = isNear;
            Sightingmarktype = SightingMarkType;
        }
    }
    
    /// <summary>
    /// Blend check parameters. speed is ushort while the other three added fields are uint.
    /// </summary>
    [Serializable]
    public class SubGameBlendCheckParam:SubGameBaseTrainingParam
    {
        public uint rhpicsize;//范围大小   随机点 抢视标视标
        public ushort speed;//抢视标物件移动速度   随机点 抢视标视标
        public uint mode;//抢视标模式            抢视标视标 1水平 2垂直 3交替
        public uint choiseMode;//练习模式  0优先赋值双眼混合模式 1单眼抑制模式

        /// <summary>
        /// isWatchDemo comes before choiseMode, so the last two arguments are both uint and easy to
        /// swap unnoticed.
        /// </summary>
        public SubGameBlendCheckParam(uint pid,ushort gameType, ushort gameId, ushort totalSecond, uint pupillarydis, uint jawdis,
            uint keyboardControl,uint voiceControl,uint rhpicsize, ushort speed, uint mode, uint isWatchDemo,uint choiseMode) : base(pid,gameType, gameId, totalSecond, pupillarydis, jawdis,keyboardControl,voiceControl, isWatchDemo)
        {
            this.rhpicsize = rhpicsize;
            this.speed = speed;
            this.mode = mode;
            this.choiseMode = choiseMode;
        }
    }
    
    /// <summary>
    /// NRA/PRA check parameters, which add only one unsigned near vision value.
    /// </summary>
    [Serializable]
    public class SubGameNRAPRACheckParam:SubGameBaseTrainingParam
    {
        public uint nearVisionValue;

        public SubGameNRAPRACheckParam(uint pid,ushort gameType, ushort gameId, ushort totalSecond, uint pupillarydis, uint jawdis, uint keyboardControl, uint voiceControl, uint nearVisionValue, uint isWatchDemo) : base(pid,gameType, gameId, totalSecond, pupillarydis, jawdis, keyboardControl,voiceControl,isWatchDemo)
        {
            this.nearVisionValue = nearVisionValue;
        }
    }



    /// <summary>
    /// Eye-position check parameters: two flags placed between the base arguments and isWatchDemo.
    /// </summary>
    [Serializable]
    public class SubGameEyePosCheckParam : SubGameBaseTrainingParam
    {
        public uint isHorizontal;
        public uint isVertical;


        public SubGameEyePosCheckParam(uint pid, ushort gameType, ushort gameId, ushort totalSecond, uint pupillarydis, uint jawdis, uint keyboardControl, uint voiceControl , uint isHorizontal, uint isVertical, uint isWatchDemo) : base(pid, gameType, gameId, totalSecond, pupillarydis, jawdis, keyboardControl, voiceControl, isWatchDemo)
        {
            this.isHorizontal = isHorizontal;
            this.isVertical = isVertical;
        }
    }
    
    //常速游戏数据
    
    
    [Serializable]
    public class SubGameSysBaseData
    {
        //游戏类型
        public ushort GameType;
        //游戏ID
        public ushort GameID;
        //英文视标当前方向
        public ushort CurESignDir;
        
        /// <summary>
        /// Casts the enum to ushort for storage; in the default unchecked context an underlying
        /// value above 65535 would be truncated. gameID and esignDir default to 0, so passing only
        /// a type records game id 0 and direction 0.
        /// </summary>
        public SubGameSysBaseData(GAME_TYPE_ENUM gametype, ushort gameID = 0, ushort esignDir = 0)
        {
            GameType = (ushort)gametype;
            GameID = gameID;
            CurESignDir = esignDir;
        }
    }
    
    
    
    /// <summary>
    /// Adds a correct-answer count and a cumulative time to the base state. Both are ushort, so
    /// each tops out at 65535.
    /// </summary>
    [Serializable]
    public class SubGameSysTrainingBaseData:SubGameSysBaseData
    {
        
        //答题正确数
        public ushort CorrectNumber;
        //游戏累计总时长
        public ushort CostTime;
        /// <summary>
        /// Here costTime is the last argument, directly after correctNumber.
        /// </summary>
        public SubGameSysTrainingBaseData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, ushort correctNumber, ushort costTime) : base(gametype, gameID, esignDir)
        {
            CorrectNumber = correctNumber;
            CostTime = costTime;
        }
    }

    /// <summary>
    /// Live state of an adjust training game: current positive and negative sizes, mark type, size
    /// mode and which sign is currently shown.
    /// </summary>
    [Serializable]
    public class SubGameSysAdjustTrainingData : SubGameSysTrainingBaseData
    {
        //正向视标当前大小
        public ushort EPosSizeIndex;
        //负向视标当前大小
        public ushort ENegSizeIndex;
        //视标类型
        public ushort SightingMarkType;

        public ushort Picsizetype;
        
        public bool CurPositive;

        /// <summary>
        /// costTime is taken after picsizetype, not beside correctNumber as in the base
        /// constructor, and is then rerouted to the base call. Every neighbouring value is ushort,
        /// so a swap compiles silently.
        /// </summary>
        public SubGameSysAdjustTrainingData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, ushort correctNumber, ushort ePossizeIndex, ushort eNegsizeIndex, ushort sightingMarkType, ushort
            picsizetype, ushort costTime, bool curPositive) : base(
            gametype, gameID, esignDir, correctNumber, costTime)
        {
            EPosSizeIndex = ePossizeIndex;
            ENegSizeIndex = eNegsizeIndex;
            SightingMarkType = sightingMarkType;
            Picsizetype = picsizetype;
            CurPositive = curPositive;
        }
    }


    /// <summary>
    /// Adjust training state that adds the current food name as a string.
    /// </summary>
    [Serializable]
    public class SubGameSysAdjustMiceEatCookiesTrainingData : SubGameSysAdjustTrainingData
    {
        public string FoodName;
        public SubGameSysAdjustMiceEatCookiesTrainingData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, ushort correctNumber, ushort ePossizeIndex, ushort eNegsizeIndex, ushort sightingMarkType, ushort picsizetype, ushort costTime, bool curPositive, string foodName) : base(gametype, gameID, esignDir, correctNumber, ePossizeIndex, eNegsizeIndex, sightingMarkType, picsizetype, costTime, curPositive)
        {
            FoodName = foodName;
        }
    }

    /// <summary>
    /// The field is spelled B_AIndex here but B_Aindex in the shoot-target class. Because the
    /// serialized name follows the field name, the two records do not share that key.
    /// </summary>
    [Serializable]
    public class SubGameSysAdjustRingtossTrainingData : SubGameSysAdjustTrainingData
    {
        public int B_AIndex;

        public SubGameSysAdjustRingtossTrainingData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, ushort correctNumber, ushort ePossizeIndex, ushort eNegsizeIndex, ushort sightingMarkType, ushort picsizetype, ushort costTime, bool curPositive, int B_AIndex) : base(gametype, gameID, esignDir, correctNumber, ePossizeIndex, eNegsizeIndex, sightingMarkType, picsizetype, costTime, curPositive)
        {
            this.B_AIndex = B_AIndex;
        }
    }

    /// <summary>
    /// Same shape as the ring-toss record, but with an index field of different casing.
    /// </summary>
    [Serializable]
    public class SubGameSysAdjustShootTargetTrainingData : SubGameSysAdjustTrainingData
    {
        public int B_Aindex;

        public SubGameSysAdjustShootTargetTrainingData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, ushort correctNumber, ushort ePossizeIndex, ushort eNegsizeIndex, ushort sightingMarkType, ushort picsizetype, ushort costTime, bool curPositive, int B_Aindex) : base(gametype, gameID, esignDir, correctNumber, ePossizeIndex, eNegsizeIndex, sightingMarkType, picsizetype, costTime, curPositive)
        {
            this.B_Aindex = B_Aindex;
        }
    }

    /// <summary>
    /// Adjust training state that adds a current rank, a string and an answer count.
    /// </summary>
    [Serializable]
    public class SubGameSysAdjustBombTrainingData : SubGameSysAdjustTrainingData
    {
        public int mCurRank;
        public string B_AStr;
        public int mAnswerCount;

        public SubGameSysAdjustBombTrainingData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, ushort correctNumber, ushort ePossizeIndex, ushort eNegsizeIndex, ushort sightingMarkType, ushort picsizetype, ushort costTime, bool curPositive, int mCurRank, string B_AStr, int mAnswerCount) : base(gametype, gameID, esignDir, correctNumber, ePossizeIndex, eNegsizeIndex, sightingMarkType, picsizetype, costTime, curPositive)
        {
            this.mCurRank = mCurRank;
            this.B_AStr = B_AStr;
            this.mAnswerCount = mAnswerCount;
        }
    }

    /// <summary>
    /// Adds no fields and only forwards every argument. It is a distinct type with the same data as
    /// SubGameSysAdjustTrainingData.
    /// </summary>
    [Serializable]
    public class SubGameSysAdjustCubeGameTrainingData : SubGameSysAdjustTrainingData
    {
        public SubGameSysAdjustCubeGameTrainingData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, ushort correctNumber, ushort ePossizeIndex, ushort eNegsizeIndex, ushort sightingMarkType, ushort picsizetype, ushort costTime, bool curPositive) : base(gametype, gameID, esignDir, correctNumber, ePossizeIndex, eNegsizeIndex, sightingMarkType, picsizetype, costTime, curPositive)
        {
        }
    }


    /// <summary>
    /// Adjust training state that adds food and background indices, a float position and speed, a
    /// game state and a result flag.
    /// </summary>
    [Serializable]
    public class SubGameSysAdjustShopingTrainingData : SubGameSysAdjustTrainingData
    {
        public ushort FoodIdx;
        public ushort BgImgIdx;
        public float FoodPos;
        public float FoodSpeed;
        public ushort GameState;
        public bool Result;

        public SubGameSysAdjustShopingTrainingData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, ushort correctNumber, ushort ePossizeIndex, ushort eNegsizeIndex, ushort sightingMarkType, ushort picsizetype, ushort costTime, bool curPositive, ushort foodIdx, ushort bgImgIdx, float foodPos, float foodSpeed, ushort gamestate, bool result) : base(gametype,
            gameID, esignDir, correctNumber, ePossizeIndex, eNegsizeIndex, sightingMarkType, picsizetype, costTime, curPositive)
        {
            FoodIdx = foodIdx;
            BgImgIdx = bgImgIdx;
            FoodPos = foodPos;
            FoodSpeed = foodSpeed;
            GameState = gamestate;
            Result = result;
        }
    }




    /// <summary>
    /// Live state of a blend training game. It holds blue and red mark sizes, two random image
    /// values, current divide and fucou values, exam options, four ushort temporaries, a difficulty
    /// and a mark type.
    /// </summary>
    [Serializable]
    public class SubGameSysBlendData : SubGameSysTrainingBaseData
    {
        //英文视标当前大小蓝色
        public ushort BlueEIndex;
        //英文视标当前大小红色
        public ushort RedEIndex;
        
        /// <summary>
        /// Both random values are stored exactly as passed; this class generates nothing.
        /// </summary>
        public uint mBlackImageRnd;
        public uint mBlackImageRnd1;
        
        //当前分开值
        public int fenkai;
        //当前复视值
        public uint fucou;
        
        public uint isNear;
        public uint  ESize;
        public uint  ExamRH;
        /// <summary>
        /// rTemp, dTemp, lTemp and uTemp are taken in the constructor in this same order.
        /// </summary>
        public ushort rTemp;
        public ushort dTemp;
        public ushort lTemp;
        public ushort uTemp ;
        
        public ushort difficult ;
        public uint sightingMarkType ;
        /// <summary>
        /// fenkai is the only signed value among the twenty arguments (int), so a negative value
        /// survives here, whereas fucou is a uint and cannot be negative.
        /// </summary>
        public SubGameSysBlendData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, ushort correctNumber, ushort costTime, ushort blueEIndex, ushort redEIndex,
            uint mBlackImageRnd,uint mBlackImageRnd1,int fenkai, uint fucou, uint isNear, uint  eSize, uint  examRH,ushort rTemp,ushort dTemp,ushort lTemp,ushort uTemp,ushort difficult,uint sightingMarkType) : base(gametype, gameID, esignDir, correctNumber, costTime)
        {
            BlueEIndex = blueEIndex;
            RedEIndex = redEIndex;
            this.mBlackImageRnd = mBlackImageRnd;
            this.mBlackImageRnd1 = mBlackImageRnd1;
            
            this.fenkai = fenkai;
            this.fucou = fucou;
            this.isNear = isNear;
            ESize = eSize;
            ExamRH = examRH;
            this.rTemp = rTemp;
            this.dTemp = dTemp;
            this.lTemp = lTemp;
            this.uTemp = uTemp;
            this.difficult = difficult;
            this.sightingMarkType = sightingMarkType;
            
        }
    }
    
    
    /// <summary>
    /// Live state of a stereo training game: a main index, three further indices, a random
    /// direction and two option values.
    /// </summary>
    [Serializable]
    public class SubGameSysStereoData : SubGameSysTrainingBaseData
    {
        public ushort index;
        public ushort elseIndex;
        public ushort elseIndex1;
        public ushort elseIndex2;
        public ushort ranDir;
        public uint isNear;
        public uint Sightingmarktype;

        public SubGameSysStereoData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, ushort correctNumber, ushort costTime, ushort index, ushort elseIndex, ushort elseIndex1, ushort elseIndex2, ushort ranDir,
            uint isNear,uint Sightingmarktype) : base(gametype, gameID, esignDir, correctNumber, costTime)
        {
            this.index = index;
            this.elseIndex = elseIndex;
            this.elseIndex1 = elseIndex1;
            this.elseIndex2 = elseIndex2;
            this.ranDir = ranDir;
            this.isNear = isNear;
            this.Sightingmarktype = Sightingmarktype;
        }
    }
    
    
    /// <summary>
    /// Live state of a simultaneous training game. It combines image indices and float positions
    /// with a copy of the simultaneous training options plus two background flags and IsLeft.
    /// </summary>
    [Serializable]
    public class SubGameSysSimultaneousData:SubGameSysTrainingBaseData
    {
        public uint circleIndex;
        public uint imageRIndex;
        public uint imageBIndex;
        /// <summary>
        /// oneX, twoX and yPos are floats carried as given.
        /// </summary>
        public float oneX;
        public float twoX; 
        public float yPos;
        
        public uint eyeChoose;//交换方式
        public uint isFlickerBg;//是否闪烁背景
        public uint FlickerTime;//背景闪烁速度
        public uint PicSize;//图片大小
        public uint Dominanteye;//优势眼切换
        /// <summary>
        /// The two background flags are uint, not bool, so any value passed is stored unchanged.
        /// </summary>
        public uint IsOneActiveSelf;//背景红
        public uint IsTwoActiveSelf;//背景蓝
        public string LevelPos; //水平位置 0否 1是
        public string VerticalPos; //垂直位置（垂直位置）
        public uint IsFlash;//闪亮参数开关
        public uint IsLeft;

        /// <summary>
        /// This constructor takes twenty-two arguments. The two positions arrive as strings after
        /// the background flags, and IsLeft comes last.
        /// </summary>
        public SubGameSysSimultaneousData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, ushort correctNumber, ushort costTime, uint circleIndex, uint imageRIndex, uint imageBIndex, float oneX, float
            twoX, float yPos, uint eyeChoose, uint isFlickerBg, uint FlickerTime, uint picSize, uint dominanteye, uint isOneActiveSelf, uint isTwoActiveSelf, string LevelPos, string VerticalPos, uint IsFlash, 
            uint IsLeft) : base(gametype, gameID, esignDir, correctNumber, costTime)
        {
                  this.circleIndex = circleIndex;
            this.imageRIndex = imageRIndex;
            this.imageBIndex = imageBIndex;
            this.oneX = oneX;
            this.twoX = twoX;
            // yPos and eyeChoose are both assigned on this single line.
            this.yPos = yPos;       this.eyeChoose = eyeChoose;
            this.isFlickerBg = isFlickerBg;
            this.FlickerTime = FlickerTime;
            PicSize = picSize;
            Dominanteye = dominanteye;
            IsOneActiveSelf = isOneActiveSelf;
            IsTwoActiveSelf = isTwoActiveSelf;
            this.LevelPos = LevelPos;
            this.VerticalPos = VerticalPos;
            this.IsFlash = IsFlash;
            this.IsLeft = IsLeft;
        }
    }
    
    //------------检查版上传数据格式---------------
    
    [Serializable]
    public class SubGameSysAdjustCheckData:SubGameSysBaseData
    {
        //当前精灵英文图片序号
        public int CurESignSpriteIndex;
        //当前方向
        public bool CurPositive;

        /// <summary>
        /// Live state of the adjust check: the current sprite index as an int and a flag for the
        /// current sign.
        /// </summary>
        public SubGameSysAdjustCheckData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, int spriteIndex, bool curPositive) : base(gametype, gameID, esignDir)
        {
            CurESignSpriteIndex = spriteIndex;
            CurPositive = curPositive;
        }
    }
    
    
    /// <summary>
    /// Live state of the simultaneous check, holding only an int step.
    /// </summary>
    [Serializable]
    public class SubGameSysSimultaneousCheckData:SubGameSysBaseData
    {
        public int Step;

        public SubGameSysSimultaneousCheckData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, int step) : base(gametype, gameID, esignDir)
        {
            Step = step;
        }
    }
    
    /// <summary>
    /// Live state of the blend check: a ushort speed, a current state, and three floats each for
    /// divide and fucou.
    /// </summary>
    [Serializable]
    public class SubGameSysBlendCheckData:SubGameSysBaseData
    {
        public ushort speed;//移动速度
        
        public float fenkaiMOHU;
        public float fenkaiFENLIE;
        public float fenkaiHUIFU;
        
        public float fucouMOHU;
        public float fucouFENLIE;
        public float fucouHUIFU;
        
        public uint curstate;//当前状态
        
        /// <summary>
        /// speed and curstate come before the six floats. Each group of three is taken in MOHU,
        /// FENLIE, HUIFU order, which matches the field declarations.
        /// </summary>
        public SubGameSysBlendCheckData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir,ushort  speed, uint curstate, float fenkaiMOHU, float fenkaiFENLIE, float fenkaiHUIFU, float fucouMOHU, float fucouFENLIE, float fucouHUIFU) : base(gametype, gameID, esignDir)
        {
            this.speed = speed;
            this.curstate = curstate;
            this.fenkaiMOHU = fenkaiMOHU;
            this.fenkaiFENLIE = fenkaiFENLIE;
            this.fenkaiHUIFU = fenkaiHUIFU;
            this.fucouMOHU = fucouMOHU;
            this.fucouFENLIE = fucouFENLIE;
            this.fucouHUIFU = fucouHUIFU;
        }
    }
    
    /// <summary>
    /// Live state of the random-dot blend check: range and mark sizes, detection and move counters,
    /// texture offsets, blue and red coordinates, and divide and fucou values.
    /// </summary>
    [Serializable]
    public class SubGameSysBlendCheckRandomDotsData:SubGameSysBaseData
    {
        public uint rhpicsize;//范围大小
        public uint pic;//随机点视标大小
        
        public float fenkai;
        public float fucou;
        
        public uint detectionNum;//第几个检测
        public uint moveNum;
        public float subTexOffsetX;//X轴偏移
        public float subTexOffsetY;//Y轴偏移
        
        public float blueX;
        public float blueY;
        public float redX;
        public float redY;

        /// <summary>
        /// The curstate argument is stored in detectionNum, because this class has no curstate
        /// field. fenkai and fucou are the last arguments even though they are declared before
        /// detectionNum.
        /// </summary>
        public SubGameSysBlendCheckRandomDotsData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, uint rhpicsize, uint pic, uint curstate,uint moveNum,float subTexOffsetX,
            float subTexOffsetY,float blueX,float blueY,float redX,float redY, float fenkai, float fucou) : base(gametype, gameID, esignDir)
        {
            this.rhpicsize = rhpicsize;
            this.pic = pic;
            this.detectionNum = curstate;

            this.moveNum = moveNum;
            this.subTexOffsetX = subTexOffsetX;
            this.subTexOffsetY = subTexOffsetY;

            this.blueX = blueX;
            this.blueY = blueY;

            this.redX = redX;
            this.redY = redY;

            this.fenkai = fenkai;
            this.fucou = fucou;
        }
    }
    /// <summary>
    /// Live state of the stereo check: a single float offset.
    /// </summary>
    [Serializable]
    public class SubGameSysStereoCheckData:SubGameSysBaseData
    {
        public float Offset;
        public SubGameSysStereoCheckData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, float offset) : base(gametype, gameID, esignDir)
        {
            Offset = offset;
        }
    }
    /// <summary>
    /// Live state of the eye-position check. It has the same shape as
    /// SubGameSysSimultaneousCheckData but is a separate type.
    /// </summary>
    [Serializable]
    public class SubGameSysEyePosCheckData:SubGameSysBaseData
    {
        public int Step;

        public SubGameSysEyePosCheckData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, int step) : base(gametype, gameID, esignDir)
        {
            Step = step;
        }
    }
    
    /// <summary>
    /// Live state of the NRA/PRA check. isNra is a ushort flag, not a bool.
    /// </summary>
    [Serializable]
    public class SubGameSysNRAPRACheckData:SubGameSysBaseData
    {
        public ushort isNra;//是否NRA
        public ushort eyeSize;//当前的状态
        
        public SubGameSysNRAPRACheckData(GAME_TYPE_ENUM gametype, ushort gameID, ushort esignDir, ushort isNra, ushort eyeSize) : base(gametype, gameID, esignDir)
        {
            this.isNra = isNra;
            this.eyeSize = eyeSize;
        }
    }
    
    //---------------通知幼儿平台规格通知--------------
    [Serializable]
    public class SubGameSysARequestBaseData
    {
        /// <summary>
        /// Holds the game type as ushort, with the same enum-to-ushort cast as SubGameSysBaseData.
        /// </summary>
        public ushort GameType;
        public SubGameSysARequestBaseData(GAME_TYPE_ENUM gametype)
        {
            GameType = (ushort)gametype;
        }
    }
    
    /// <summary>
    /// Request record for the blend game carrying red and blue x offsets.
    /// </summary>
    [Serializable]
    public class SubGameSysARequestBlendData:SubGameSysARequestBaseData
    {
        /// <summary>
        /// 红小狗X轴偏移
        /// </summary>
        public float RedX;
        /// <summary>
        /// 蓝小狗x轴偏移
        /// </summary>
        public float BlueX;

        /// <summary>
        /// redX comes before blueX in the call, the reverse of the field declaration order. Both
        /// are float, so swapped arguments compile silently.
        /// </summary>
        public SubGameSysARequestBlendData(GAME_TYPE_ENUM gametype, float redX, float blueX) : base(gametype)
        {
            RedX = redX;
            BlueX = blueX;
        }
    }
    
}
