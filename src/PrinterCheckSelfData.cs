/*
 * Holds the display data for a printed sheet of manually entered check results. SetData copies one
 * manual-entry record into the fields. It formats only the dates and derives the age, while the
 * uint result codes and their *arg texts pass through unchanged. It sets PrintType to 3, picks the
 * title owner by account type and returns the same instance.
 */
using System;

namespace MyopiaControl.Scripts {
    public class PrinterCheckSelfData : PrinterBaseData{
        public string title;
        
        /// <summary>
        /// 打印日期
        /// </summary>
        public string PrintDate;

        /// <summary>
        /// 年龄
        /// </summary>
        public int age;

        /// <summary>
        /// 测试时间
        /// </summary>
        public string createtime;

        public string realname;
        
        public string sex;
        
        /// <summary>
        /// Stored as a "yyyy年MM月dd日" string, while age is computed from the record's raw birthday
        /// value.
        /// </summary>
        public string birthday;
        
        public string telphone;
        
        /// <summary>
        /// 检查项 - 裸眼视力（右）
        /// </summary>
        public string lrighteye;
        /// <summary>
        /// 检查项 - 裸眼视力（左）
        /// </summary>
        public string llefteye;
        /// <summary>
        /// 检查项 - 矫正视力（右）
        /// </summary>
        public string jrighteye;
        /// <summary>
        /// 检查项 - 矫正视力（左）
        /// </summary>
        public string jlefteye;

        public string ldc;
        public string lds;
        public string lquguang;
        public string rquguang;

        public string rdc;
        public string rds;


        /// <summary>
        /// The uint codes from here through worth4 are copied unchanged; each has a text
        /// counterpart ending in "arg".
        /// </summary>
        public uint hirschbeng;
        
        /// <summary>
        /// 眼位检查 - 遮盖试验
        /// </summary>
        public uint covertest;

        /// <summary>
        /// 眼位检查 - 三棱镜法
        /// </summary>
        public uint dlp;
        public uint nlp;

        public uint aca;
        
        public uint bcc;

        public uint nrapra;

        /// <summary>
        /// 集合调节检查 - 调节幅度
        /// </summary>
        public uint amp;
        
        /// <summary>
        /// 集合调节检查 - 调节幅度 - Sheard法
        /// </summary>
        public uint senadjustment;

        public uint npc;

        public uint rifr;

        public uint crfr;

        public uint worth4;

        /// <summary>
        /// These *arg strings are copied verbatim next to their codes; no code-to-text mapping
        /// happens in this class.
        /// </summary>
        public string hirschbengarg;
        
        /// <summary>
        /// 眼位检查 - 遮盖试验
        /// </summary>
        public string covertestarg;

        /// <summary>
        /// 眼位检查 - 三棱镜法
        /// </summary>
        public string dlparg;
        
        public string nlparg;

        public string acaarg;
        
        public string bccarg;

        public string nrapraarg;

        /// <summary>
        /// 集合调节 - 调节幅度
        /// </summary>
        public string amparg;
        /// <summary>
        /// 集合调节 - 调节幅度
        /// </summary>
        public string senadjustmentarg;

        public string npcarg;

        public string rifrarg;

        public string crfrarg;

        public string worth4arg;
        
        /// <summary>
        /// Overwrites every field from the record and returns this instance for chaining. No codes
        /// are mapped or range-checked here.
        /// </summary>
        public PrinterCheckSelfData SetData(Model_cmd_manualentryt_idsuc item) {
            // 3 marks the manual-entry sheet, next to 2 for device checks and 1 for training
            // printouts.
            PrintType = 3;
            PrintDate = Tool.GetDateTime();
            // The title uses the hospital name for a hospital account, and the user name otherwise.
            title = $"{(UserManager.IsHospitalAccount()?UserManager.HospitalName:UserManager.UserName)}检查结果记录表";
            createtime = Tool.GetDateStr(item.createtime, "yyyy年MM月dd日 HH:mm:ss");
            realname = item.realname;
            sex = item.sex;
            birthday = Tool.GetDateStr(item.birthday, "yyyy年MM月dd日");
            // Only years are compared, and a result of 0 is shown as 1.
            age = DateTime.Today.Year - Tool.GetDateTime(item.birthday).Year;
            if (age == 0)
                age = 1;
            telphone = item.telphone;
            lrighteye = item.lrighteye;
            llefteye = item.llefteye;
            jrighteye = item.jrighteye;
            jlefteye = item.jlefteye;
            ldc = item.ldc;
            lds = item.lds;
            lquguang = item.lquguang;
            rquguang = item.rquguang;
            rdc = item.rdc;
            rds = item.rds;

            hirschbeng = item.hirschbeng;
            covertest = item.covertest;
            dlp = item.dlp;
            nlp = item.nlp;
            aca = item.aca;
            bcc = item.bcc;
            nrapra = item.nrapra;
            amp = item.amp;
            senadjustment = item.senadjustment;
            npc = item.npc;
            rifr = item.rifr;
            crfr = item.crfr;
            worth4 = item.worth4;
            
            hirschbengarg = item.hirschbengarg;
            covertestarg = item.covertestarg;
            dlparg = item.dlparg;
            nlparg = item.nlparg;
            acaarg = item.acaarg;
            bccarg = item.bccarg;
            nrapraarg = item.nrapraarg;
            amparg = item.amparg;
            senadjustmentarg = item.senadjustmentarg;
            npcarg = item.npcarg;
            rifrarg = item.rifrarg;
            crfrarg = item.crfrarg;
            worth4arg = item.worth4arg;
            
            return this;
        }
    }
}
