using System.Net.NetworkInformation;
using System.Net.Sockets;
using MyopiaControl.Scripts;
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Training-result upload sent to the server as protocol 10221. The wire order in Serialize
    /// differs from the declaration and constructor order, so the server reads fields in Serialize
    /// order only.
    /// </summary>
    public class REQ_cmd_peopletrainup_req : TcpUserRequest
    {
        public uint peopleid { get; private set; }//* 人员id
        public uint traintype { get; private set; }//* 训练类型
        public uint traintime { get; private set; }//* 训练次数
        public uint sumtime { get; private set; }//* 训练总时长
        public string accuracy { get; private set; }//* 准确率
        public string mac { get; private set; }//* 蓝牙mac
        public uint correctcount { get; private set; }//* 正确次数
        public uint wrongcount { get; private set; }//* 错误次数
        public uint totalcount { get; private set; }//* 总次数
        public uint averageperiod { get; private set; }//* 训练每页面平均时长
        /// <summary>
        /// The 999 initializers never reach the wire, because the constructor always assigns every
        /// picture-size and mirror property.
        /// </summary>
        public uint POriPicSize { get; private set; } = 999;//*   人眼原始画面尺寸mm
        public uint NOriPicSize { get; private set; } = 999;//*   人眼原始画面尺寸mm
        public uint PPicSize { get; private set; } = 999;//*   人眼映射的画面尺寸
        public uint NPicSize { get; private set; } = 999;//*   人眼映射的画面尺寸
        public uint LeftPosMirror { get; private set; } = 999;//*  左眼正负镜度数
        public uint LeftNegMirror { get; private set; } = 999;//*  左眼正负镜度数
        public uint RightPosMirror { get; private set; } = 999;//*  右眼正负镜度数
        public uint RightNegMirror { get; private set; }//*  右眼正负镜度数
        public uint PosCorrectCount { get; private set; }//*  正镜正确次数
        public uint PosTotalCount { get; private set; } //*  正镜总次数
        public string PosAccuracy { get; private set; }//*  正镜准确率 百分比的浮点数
        public uint NegCorrectCount { get; private set; }//*  负镜正确次数
        public uint NegTotalCount { get; private set; }//*  负镜总次数
        public string NegAccuracy { get; private set; }//*  负镜准确率 百分比的浮点数
        public string Relax { get; private set; }//*  放松
        public string Nervous { get; private set; } //*  紧张
        public uint exam_tongshishi { get; private set; } //*  同视时
        public uint exam_rh_fucou { get; private set; } //*  融合复魔
        public uint exam_rh_divide { get; private set; } //*  融合分开
        public uint exam_stere { get; private set; } //*  立体视
        public uint score { get; private set; } //* 成绩 整数 
        public uint EyeNMT { get; private set; }//视力度数
        public uint tj_responsetime { get; private set; }//反应时间
        public uint tj_locksightingmarksize { get; private set; }//锁定视标大小
        public uint tj_lockglass { get; private set; }//锁定镜度
        public uint tss_stimulatebackground { get; private set; }//训练中刺激背景：空心、实心映射、实心原始 
        public uint tss_alternateflashingtime { get; private set; }//训练中交替闪烁间隔时间
        public uint fusiontype { get; private set; }//训练中融合时间 
        public uint sightingmarktype { get; private set; }//训练中弹性尺标的类型
        public uint speed { get; private set; }//速度
        public string levelpos { get; private set; }//水平参数
        public string verticalpos { get; private set; }//垂直参数
        public uint fusiondivide { get; private set; }//分开
        public uint fusionconverge { get; private set; }//复魔
        public uint stere { get; private set; }//立体
        public uint isflash { get; private set; }//是否闪烁
        public uint inhibitionarg { get; private set; }//抑制
        public uint stepspan { get; private set; }//松紧步长
        public uint State { get; private set; }//手动/自动
        public uint picsizetype { get; private set; }//包含原图和映射
        public uint fusiontraintype { get; private set; }//融合训练子类型
        public uint gameid { get; private set; }//内容
        /// <summary>
        /// Request protocol number the server uses to pick the decoder for this body.
        /// </summary>
        public override ushort GetProtocol()
        {

            return 10221;
        }

        /// <summary>
        /// Parameters are positional and many share the uint type, so swapping two arguments
        /// compiles and silently sends wrong values.
        /// </summary>
        public REQ_cmd_peopletrainup_req(
            uint peopleid,//* 人员id
             uint traintype,//* 训练类型
             uint traintime,//* 训练次数
             uint sumtime,//* 训练总时长
             string accuracy,//* 准确率
             string mac,//* 蓝牙mac
             uint correctcount,//* 正确次数
             uint wrongcount,//* 错误次数
             uint totalcount,//* 总次数
             uint averageperiod,//* 训练每页面平均时长
              uint POriPicSize,//*   人眼原始画面尺寸mm
               uint NOriPicSize,//*   人眼原始画面尺寸mm
              uint PPicSize,//*   人眼映射的画面尺寸
               uint NPicSize,//*   人眼映射的画面尺寸
                 uint LeftPosMirror,//*  左眼正负镜度数
              uint LeftNegMirror,//*  左眼正负镜度数
              uint RightPosMirror,//*  右眼正负镜度数
                  uint RightNegMirror,//*  右眼正负镜度数
                  uint PosCorrectCount,//*  正镜正确次数
                   uint PosTotalCount,//*  正镜总次数
                   string PosAccuracy,//*  正镜准确率 百分比的浮点数
                     uint NegCorrectCount,//*  负镜正确次数
                    uint NegTotalCount,//*  负镜总次数
                    string NegAccuracy,//*  负镜准确率 百分比的浮点数
                    string Relax,//*  放松
                    string Nervous,//*  紧张
                    uint exam_tongshishi,//*  同视时
                    uint exam_rh_fucou,//*  融合复魔
                    uint exam_rh_divide,//*  融合分开
                    uint exam_stere,//*  立体视
                    uint score,//* 成绩 整数
                    uint EyeNMT,//视力度数
                    uint tj_responsetime,//反应时间
                    uint tj_locksightingmarksize,//锁定视标大小
                    uint tj_lockglass,//锁定镜度
                    uint tss_stimulatebackground,//训练中刺激背景：空心、实心映射、实心原始
                    uint tss_alternateflashingtime,//训练中交替闪烁间隔时间
                    uint fusiontype,//训练中融合时间
                    uint sightingmarktype,//训练中弹性尺标的类型
                    uint speed,//速度
                    string levelpos,//水平参数
                    string verticalpos,//垂直参数
                    uint fusiondivide,//分开
                    uint fusionconverge,//复魔
                    uint stere,//立体
                    uint isflash,//是否闪烁
                    uint inhibitionarg,//抑制
                    uint stepspan,//松紧步长
                    uint state,//手动/自动
                    uint picsizetype,//包含原图和映射
                    uint fusiontraintype, //融合训练子类型
                    uint gameid//内容
        )
        {
            this.peopleid = peopleid;//* 人员id
            this.traintype = traintype;//* 训练类型
            this.traintime = traintime;//* 训练次数
            this.sumtime = sumtime;//* 训练总时长
            this.accuracy = accuracy;//* 准确率
            this.mac = mac;//* 蓝牙mac
            this.correctcount = correctcount;//* 正确次数
            this.wrongcount = wrongcount;//* 错误次数
            this.totalcount = totalcount;//* 总次数
            this.averageperiod = averageperiod;//* 训练每页面平均时长
            this.POriPicSize = POriPicSize;//*   人眼原始画面尺寸mm
            this.NOriPicSize = NOriPicSize;//*   人眼原始画面尺寸mm
            this.PPicSize = PPicSize;//*   人眼映射的画面尺寸
            this.NPicSize = NPicSize;//*   人眼映射的画面尺寸
            this.LeftPosMirror = LeftPosMirror;//*  左眼正负镜度数
            this.LeftNegMirror = LeftNegMirror;//*  左眼正负镜度数
            this.RightPosMirror = RightPosMirror;//*  右眼正负镜度数
            this.RightNegMirror = RightNegMirror;//*  右眼正负镜度数
            this.PosCorrectCount = PosCorrectCount;//*  正镜正确次数
            this.PosTotalCount = PosTotalCount;//*  正镜总次数
            this.PosAccuracy = PosAccuracy;//*  正镜准确率 百分比的浮点数
            this.NegCorrectCount = NegCorrectCount;//*  负镜正确次数
            this.NegTotalCount = NegTotalCount;//*  负镜总次数
            this.NegAccuracy = NegAccuracy;//*  负镜准确率 百分比的浮点数
            this.Relax = Relax;//*  放松
            this.Nervous = Nervous;//*  紧张
            this.exam_tongshishi = exam_tongshishi;//*  同视时
            this.exam_rh_fucou = exam_rh_fucou;//*  融合复魔
            this.exam_rh_divide = exam_rh_divide;//*  融合分开
            this.exam_stere = exam_stere;//*  立体视
            this.score = score;//* 成绩 整数
            this.EyeNMT = EyeNMT;//视力度数
            this.tj_responsetime = tj_responsetime;//反应时间
            this.tj_locksightingmarksize = tj_locksightingmarksize;//锁定视标大小
            this.tj_lockglass = tj_lockglass;//锁定镜度
            this.tss_stimulatebackground = tss_stimulatebackground;//训练中刺激背景：空心、实心映射、实心原始
            this.tss_alternateflashingtime = tss_alternateflashingtime;//训练中交替闪烁间隔时间
            this.fusiontype = fusiontype;//训练中融合时间
            this.sightingmarktype = sightingmarktype;//训练中弹性尺标的类型
            this.speed = speed;//速度
            this.levelpos = levelpos;//水平参数
            this.verticalpos = verticalpos;//垂直参数
            this.fusiondivide = fusiondivide;//分开
            this.fusionconverge = fusionconverge;//复魔
            this.stere = stere;//立体
            this.isflash = isflash;//是否闪烁
            this.inhibitionarg = inhibitionarg;//抑制
            this.stepspan = stepspan;//松紧步长
            State = state;//手动/自动
            this.picsizetype = picsizetype;//包含原图和映射
            this.fusiontraintype = fusiontraintype;//融合训练子类型
            this.gameid = gameid;//内容
        }

        /// <summary>
        /// Field order here is the wire contract. The header from the base classes comes first,
        /// then these fields, and reordering any line breaks the server's parse.
        /// </summary>
        public override void Serialize(DataStream writer)
        {
            base.Serialize(writer);
            writer.WriteInt32(peopleid);//* 人员id
            writer.WriteInt32(traintype);//* 训练类型
            writer.WriteInt32(traintime);//* 训练次数
            writer.WriteInt32(sumtime);//* 训练总时长
            // Accuracy values go out as strings, not numbers, so their formatting is whatever the
            // caller supplied.
            writer.WriteString32(accuracy);//* 准确率
            writer.WriteString32(mac);
            writer.WriteInt32(correctcount);
            writer.WriteInt32(wrongcount);
            writer.WriteInt32(totalcount);
            writer.WriteInt32(averageperiod);
            // Only PPicSize is written here. POriPicSize, NOriPicSize and NPicSize follow much
            // later, after stepspan, so keep that split when adding fields.
            writer.WriteInt32(PPicSize);//*   人眼映射的画面尺寸
            writer.WriteInt32(LeftPosMirror);//*  左眼正负镜度数
            writer.WriteInt32(LeftNegMirror);//*  左眼正负镜度数
            writer.WriteInt32(RightPosMirror);//*  右眼正负镜度数
            writer.WriteInt32(RightNegMirror);//*  右眼正负镜度数
            writer.WriteInt32(exam_tongshishi);//*  同视时
            writer.WriteInt32(exam_rh_fucou);//*  融合复魔
            writer.WriteInt32(exam_rh_divide);//*  融合分开
            writer.WriteInt32(exam_stere);//*  立体视

            writer.WriteInt32(score);//* 成绩 整数
            writer.WriteInt32(EyeNMT);//视力度数
            writer.WriteInt32(tj_responsetime);//反应时间
            writer.WriteInt32(tj_locksightingmarksize);//锁定视标大小
            writer.WriteInt32(tj_lockglass);//锁定镜度
            writer.WriteInt32(tss_stimulatebackground);//训练中刺激背景：空心、实心映射、实心原始
            writer.WriteInt32(tss_alternateflashingtime);//训练中交替闪烁间隔时间
            writer.WriteInt32(fusiontype);//训练中融合时间
            writer.WriteInt32(sightingmarktype);//训练中弹性尺标的类型
            // Speed has no comment but sits between sightingmarktype and levelpos, and that
            // position is fixed.
            writer.WriteInt32(speed);
            writer.WriteString32(levelpos);//水平参数
            writer.WriteString32(verticalpos);//垂直参数
            writer.WriteInt32(fusiondivide);//分开
            writer.WriteInt32(fusionconverge);//复魔
            writer.WriteInt32(stere);//立体
            writer.WriteInt32(isflash);//是否闪烁
            writer.WriteInt32(inhibitionarg);//抑制
            writer.WriteInt32(stepspan);//松紧步长
            // The remaining size and count fields come after the stimulus parameters, not beside
            // their related fields, to match the server layout.
            writer.WriteInt32(POriPicSize);//*   人眼原始画面尺寸mm
            writer.WriteInt32(NOriPicSize);//*   人眼原始画面尺寸mm
            writer.WriteInt32(NPicSize);//*   人眼映射的画面尺寸
            writer.WriteInt32(PosCorrectCount);//*  正镜正确次数
            writer.WriteInt32(PosTotalCount);//*  正镜总次数
            writer.WriteString32(PosAccuracy);//*  正镜准确率 百分比的浮点数
            writer.WriteInt32(NegCorrectCount);//*  负镜正确次数
            writer.WriteInt32(NegTotalCount);//*  负镜总次数
            writer.WriteString32(NegAccuracy);//*  负镜准确率 百分比的浮点数
            writer.WriteString32(Relax);//*  放松
            writer.WriteString32(Nervous);//*  紧张
            // State goes out near the end, after the two mood strings, even though it is declared
            // before picsizetype.
            writer.WriteInt32(State); //手动/自动
            writer.WriteInt32(picsizetype);//包含原图和映射
            writer.WriteInt32(fusiontraintype);//融合训练子类型
            writer.WriteInt32(gameid);//内容
        }
    }
}
