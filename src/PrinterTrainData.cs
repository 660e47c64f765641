/*
 * Builds printable training-history data. PrinterTrainData takes the header fields from a player
 * and turns each training record into a PrinterTrainItemData, keeping the list order. Each item
 * converts seconds into minute strings, splits the timestamp into date and time, and formats ratio
 * strings as percentages. PrintType is set to 1.
 */
using System;
using System.Collections.Generic;

namespace MyopiaControl.Scripts {
    /// <summary>
    /// 打印训练数据项
    /// </summary>
    [Serializable]
    public class PrinterTrainItemData {
    /// <summary>
        /// 训练日期
        /// </summary>
        public string createtime;
        /// <summary>
        /// 训练时分秒
        /// </summary>
        public string createtimehour;

        /// <summary>
        /// 1视距靠近训练 2集合训练 3调节训练 4Hart训练  
        /// </summary>
        public uint traintype;

        /// <summary>
        /// 本次训练时间(min)
        /// </summary>
        public string traintime;
        /// <summary>
        /// 累计训练时间(min)
        /// </summary>
        public string sumtime;
        
        /// <summary>
        /// This and the picture-size fields are copied unchanged from the record.
        /// </summary>
        public uint eyeNMT;

        public uint picsize;
        public uint picsize_n;
        public uint picOriSize_p;
        public uint picOriSize_n;
        /// <summary>
        /// 放松能力(cpm)
        /// </summary>
        public string relax;
        
        /// <summary>
        /// 紧张能力(cpm)
        /// </summary>
        public string nervous;
        
        /// <summary>
        /// 左眼正镜
        /// </summary>
        public uint lefteyepositive;
        /// <summary>
        /// 左眼负镜
        /// </summary>
        public uint lefteyenegative;
        /// <summary>
        /// 右眼正镜
        /// </summary>
        public uint righteyepositive;
        /// <summary>
        /// 右眼负镜
        /// </summary>
        public uint righteyenegative;
        /// <summary>
        /// 平均每分钟翻转次数
        /// </summary>
        public uint averageperiod;
        public uint exam_tongshishi;
        public uint exam_rh_fucou;
        public uint exam_rh_divide;
        /// <summary>
        /// 功能评估 - 立体视
        /// </summary>
        public uint exam_stere;

        /// <summary>
        /// 完成率
        /// </summary>
        public string accuracy;
    
        /// <summary>
        /// 正镜完成率
        /// </summary>
        public string accuracy_p;
        /// <summary>
        /// 负镜完成率
        /// </summary>
        public string accuracy_n;
        
        /// <summary>
        /// 打分
        /// </summary>
        public uint score;

        /// <summary>
        /// Copies one training record, formatting only the times and the accuracy rates.
        /// float.Parse throws on a blank or non-numeric accuracy.
        /// </summary>
        public void SetData(Model_cmd_peopletrainlist_sucItem item) {
            createtime = Tool.GetDateStr(item.createtime, "yyyy/MM/dd");
            // Formats the full timestamp, then removes the date text, which leaves the time with a
            // leading space.
            createtimehour = Tool.GetDateStr(item.createtime, "yyyy/MM/dd HH:mm:ss").Replace(createtime, "");
            traintype = item.traintype;
            // The source is taken as seconds: 90 gives "1.5", 120 gives "2" and 100 gives "1.67".
            traintime = (item.traintime * 1f/60f).ToString("0.##");
            sumtime = (item.sumtime * 1f/60f).ToString("0.##");
            eyeNMT = item.eyeNMT;
            picsize = item.picsize;
            picsize_n = item.NPicSize;
            picOriSize_p = item.POriPicSize;
            picOriSize_n = item.NOriPicSize;
            relax = item.Relax;
            nervous = item.Nervous;
            lefteyepositive = item.lefteyepositive;
            lefteyenegative = item.lefteyenegative;
            righteyepositive = item.righteyepositive;
            righteyenegative = item.righteyenegative;
            averageperiod = item.averageperiod;
            exam_tongshishi = item.exam_tongshishi;
            exam_rh_fucou = item.exam_rh_fucou;
            exam_rh_divide = item.exam_rh_divide;
            exam_stere = item.exam_stere;
            
            // A ratio string is scaled to a percent, so "0.856" gives "85.6%". Unlike the two
            // rates below, a blank value is not caught here.
            accuracy = (float.Parse(item.accuracy) * 100f).ToString("0.##") + "%";
            // A blank positive or negative rate becomes an empty string instead of being parsed.
            accuracy_p = String.IsNullOrWhiteSpace(item.PosAccuracy) ? "":(float.Parse(item.PosAccuracy) * 100f).ToString("0.##") + "%";
            accuracy_n = String.IsNullOrWhiteSpace(item.NegAccuracy) ? "":(float.Parse(item.NegAccuracy) * 100f).ToString("0.##") + "%";
            score = item.score;
        }
    }

    [Serializable]
    public class PrinterTrainData : PrinterBaseData {
        
        /// <summary>
        /// 打印的医院名称
        /// </summary>
        public string HospitalName;

        public string Name;
        
        /// <summary>
        /// 打印日期
        /// </summary>
        public string PrintDate;

        public string Sex;

        public int Age;

        public string Telphone;

        /// <summary>
        /// 训练项目数据
        /// </summary>
        public List<PrinterTrainItemData> ItemList;
        
        /// <summary>
        /// The header comes from the player, and only the item list comes from mod. Returns this
        /// instance.
        /// </summary>
        public PrinterTrainData SetData(PlayerUnit player, Model_cmd_peopletrainlist_over mod) {
            PrintType = 1;
            HospitalName = UserManager.HospitalName;
            Name = player.Name;
            PrintDate = Tool.GetDateTime();
            Sex = player.Sex;
            // Only years are compared, and a result of 0 is shown as 1.
            Age = DateTime.Today.Year - Tool.GetDateTime(player.Birthday).Year;
            if (Age == 0) {
                Age = 1;
            }
            Telphone = player.Telphone;

            // mod.itemList is read without a null check, so it has to be set.
            var l = mod.itemList;
            var c = l.Count;
            ItemList = new List<PrinterTrainItemData>(c);
            // An empty list still leaves a new empty ItemList rather than null.
            if (c == 0) {
                return this;
            }
            
            Model_cmd_peopletrainlist_sucItem data;
            PrinterTrainItemData item = null;
            // Each record gets its own new item, added in source order.
            for (int i = 0; i < c; i++) {
                data = l[i];
                item = new PrinterTrainItemData();
                item.SetData(data);

                ItemList.Add(item);
            }

            return this;
        }
    }
}
