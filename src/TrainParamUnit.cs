/*
 * Describes one training item: person, order (Sort), type, planned seconds and position strings,
 * with constructors for three server reply shapes and for explicit values. The tens digit of
 * TrainType is the kind, 1 to 4, which the name helpers map to display names; the ones digit can
 * pick a variant in GetTrainNameByTrainType. SumTime changes only through ClearSumTime, which
 * marks the item finished. The virtual display methods return placeholders for derived classes to
 * override.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class TrainParamUnit
    {
        public uint Pid { get; private set; }
        //排序
        public uint Sort { get; private set; }
        //训练类型
        public uint TrainType { get; private set; }
        //总时长
        public uint SumTime { get; private set; }
        //平衡位置
        public string LevelPos { get; private set; }

        public string VerticalPos { get; private set; }

        /// <summary>
        /// A null reply leaves every field at its default, so Sort and SumTime are 0 and the
        /// strings are null; the next two constructors behave the same way.
        /// </summary>
        public TrainParamUnit(Model_cmd_peopletraininfo_sucItem mod)
        {
            if (mod == null)
            {
                return;
            }
            Pid = mod.peopleid;
            Sort = mod.sort;
            TrainType = mod.traintype;
            SumTime = mod.sumtime;
            LevelPos = mod.levelpos;
            VerticalPos = mod.verticalpos;
        }

        public TrainParamUnit(Model_cmd_peopletrainoldinfo_sucItem mod)
        {
            if(mod == null)
            {
                return;
            }
            Pid = mod.peopleid;
            Sort = mod.sort;
            TrainType = mod.traintype;
            SumTime = mod.sumtime;
            LevelPos = mod.levelpos;
            VerticalPos = mod.verticalpos;
        }

        public TrainParamUnit(Model_cmd_peopletrainchange_suc mod)
        { 
            if (mod == null)
            {
                return;
            }
            Pid = mod.peopleid;
            Sort = mod.sort;
            TrainType = mod.traintype;
            SumTime = mod.sumtime;
            LevelPos = mod.levelpos;
            VerticalPos = mod.verticalpos;
        }

        public TrainParamUnit(uint pid, uint sort, uint traintype, uint sumtime, string levelpos, string verticalpos)
        {
            Pid = pid;
            Sort = sort;
            TrainType = traintype;
            SumTime = sumtime;
            LevelPos = levelpos;
            VerticalPos = verticalpos;
        }



        public static string GetTrainKindNameByTrainType(uint trainType)
        {
            string[] names = { "调节训练", "同时视训练", "融合训练", "立体视训练" };
            // The index is the tens digit minus one, so 32 gives index 2 and the third name; types
            // below 10 or from 50 up give the unknown-type text instead.
            int index = (int)trainType / 10 - 1;
            if (index >= 0 && index <= names.Length - 1)
            {
                return names[index];
            }
            else
            {
                return string.Format("未知类型{0}", trainType);
            }
        }
        //训练类型和眼睛左右决定中文名
        public static string GetTrainNameByTrainType(uint trainType, uint eye)
        {
            string[] names = new string[] { "调节训练", "训练", "训练", "立体视训练" };
            // trainType must lie from 10 to 49, as this index is not range-checked. eye picks a
            // prefix per kind, so (31, 1) gives 近融合集合训练, and a kind-3 eye outside 0–5 leaves only
            // 训练.
            int trainIndex = (int)trainType / 10 - 1;
            string conTime = names[trainIndex];
            string eyenmt = "";
            if (trainIndex == 0)
            {
                if (eye == 0)
                {
                    eyenmt = "左眼";
                }
                else if(eye == 1)
                {
                    eyenmt = "右眼";
                }
                else
                {
                    eyenmt = "双眼";
                }
                
            }
            else if(trainIndex == 1)
            {
                if (eye == 0)
                {
                    eyenmt = "左眼被抑制";
                }else if(eye == 1)
                {
                    eyenmt = "右眼被抑制";
                }
                else
                {
                    eyenmt = "交替抑制";
                }
            }
            else if(trainIndex == 2)
            {
                if (eye == 0)
                {
                    eyenmt = "近融合散开";
                }
                else if (eye == 1)
                {
                    eyenmt = "近融合集合";
                }
                else if (eye == 2)
                {
                    eyenmt = "近融合调节";
                }
                else if (eye == 3)
                {
                    eyenmt = "远融合散开";
                }
                else if (eye == 4)
                {
                    eyenmt = "远融合集合";
                }
                else if (eye == 5)
                {
                    eyenmt = "远融合调节";
                }
            }
            else if(trainIndex == 3)
            {
                eyenmt = "";
            }

            return eyenmt + conTime;
        }

        public static string GetTrainNameByTrainType(uint trainType)
        {
            // The ones digit minus one serves as eye, so 22 gives eye 1 and 右眼被抑制训练.
            return GetTrainNameByTrainType(trainType, trainType % 10 - 1);
        }

        public int GetTrainKind()
        {
            // The cast applies before the division, so the result is the integer tens digit; 41
            // gives 4.
            return (int)this.TrainType / 10;
        }

        public string GetTrainKindName()
        {
            string[] names = { "调节训练", "同时视训练", "融合训练", "立体视训练" };
            // Unlike GetTrainKindNameByTrainType there is no range check here, so the kind must be
            // 1 to 4.
            return names[GetTrainKind() - 1];
        }

        public virtual string GetEyeNMTName()
        {
            return string.Empty;
        }

        public virtual string GetParamStr()
        {
            return "-";
        }
        public virtual string GetPicSizeStr()
        {
            return "-";
        }

        public void ClearSumTime()
        {
            // PlayerUnit treats an item with SumTime 0 as finished.
            this.SumTime = 0;
        }

        public string GetSumTimeStr()
        {
            // Whole minutes, truncated; 150 s gives 2分钟.
            return (this.SumTime / 60).ToString() + "分钟";
        }
    }
}
