/*
 * Displays one self-check record as a scrollable report and lets the user print it or save it.
 * Init binds every label and button from the panel prefab by child path. RefreshModel is called
 * from outside with the detail reply, fills those labels and keeps the reply in mModel for the
 * print and save buttons. Most grouped results arrive as single semicolon-separated strings, which
 * SetContentToText splits across a fixed list of labels in order. Printing turns the record into
 * JSON and either sends it to a connected printer or opens the printer connection panel with that
 * JSON; saving hands the record to the screenshot component found in the scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class CheckSelfRecordInfoView : BasePanelAdapter
    {
        /// <summary>
        /// Key under which this view is shown; CheckSelfRecordInfoLogic passes it to
        /// UIPanelManager.ShowPanel.
        /// </summary>
        public static string PanelName => "PANEL_CHECKSELFRECORDINFO_VIEW";

        #region member define
        private Button mBackBt;
        private Button mPrintBt;
        private Text mtx_hospitalName;
        private Text mtx;
        private Text mtx_creatTime;
        //档案信息
        private Text mtx_name;
        private Text mtx_sex;
        private Text mtx_birthday;
        private Text mtx_phone;
        //视力状态
        private Text mtx_nude_right;
        private Text mtx_nude_left;
        private Text mtx_cav_right;
        private Text mtx_cav_left;

        //检查数据
        private Text mtx_Rds;
        private Text mtx_Rdc;
        private Text mtx_Rquguang;
        private Text mtx_Lds;
        private Text mtx_Ldc;
        private Text mtx_Lquguang;

        //集明与格氏
        private Text mtx_JMYGF_D;
        private Text mtx_JMYGF_DSC;
        private Text mtx_JMYGF_DCC;
        private Text mtx_JMYGF_N;
        private Text mtx_JMYGF_NSC;
        private Text mtx_JMYGF_NCC;

        //遮盖十阳
        private Text mtx_ZGSY_D;
        private Text mtx_ZGSY_DACT;
        private Text mtx_ZGSY_DUCT;
        private Text mtx_ZGSY_N;
        private Text mtx_ZGSY_NACT;
        private Text mtx_ZGSY_NUCT;

        //已加视偏与相视
        private Text mtx_YJSPYXS_PACT;
        private Text mtx_YJSPYXS_vonGraefe;

        //减加视偏与相视
        private Text mtx_JJSPYXS_PACT;
        private Text mtx_JJSPYXS_vonGraefe;

        //调节阳性反应
        private Text mtx_ACA;
        private Text mtx_Z100D;
        private Text mtx_F100D;

        //BBC
        private Text mtx_BBC;

        //集光反应与调节功能检查
        private Text mtx_NPA;
        private Text mtx_PRA;

        private Text mtx_AMP_OD;
        private Text mtx_AMP_OS;
        private Text mtx_AMP_OU;

        //调节灵敏度
        private Text mtx_TJLMD_OD;
        private Text mtx_TJLMD_OS;
        private Text mtx_TJLMD_OU;

        //NPC
        private Text mtx_NPC;

        //融像性集合
        private Text mtx_YJRXFW_BL_1;
        private Text mtx_YJRXFW_BL_2;
        private Text mtx_YJRXFW_BL_3;

        private Text mtx_YJRXFW_BO_1;
        private Text mtx_YJRXFW_BO_2;
        private Text mtx_YJRXFW_BO_3;

        //融像性发散
        private Text mtx_JJRXFW_BL_1;
        private Text mtx_JJRXFW_BL_2;
        private Text mtx_JJRXFW_BL_3;

        private Text mtx_JJRXFW_BO_1;
        private Text mtx_JJRXFW_BO_2;
        private Text mtx_JJRXFW_BO_3;

        //worth4点
        private Text mtx_WORTH_33CM;
        private Text mtx_WORTH_1M;
        private Text mtx_WORTH_2M;
        private Text mtx_WORTH_3M;
        private Text mtx_WORTH_4M;
        private Text mtx_WORTH_5M;
        private Button mSaveBt;

        /// <summary>
        /// Screenshot component taken from the scene object CanvasScreenshot/ReportViewScreenshot;
        /// its LastPrintTime also throttles both the print and save buttons.
        /// </summary>
        ReportViewScreenshot mReportViewScreenshot;
        /// <summary>
        /// Last record passed to RefreshModel; the print and save buttons read it, and it stays
        /// unchanged when RefreshModel receives null.
        /// </summary>
        private Model_cmd_manualentryt_idsuc mModel;

        #endregion

        public CheckSelfRecordInfoView()
        {
            // Content panel at level 1; the prefab at the path below must contain every child path
            // looked up in Init.
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/UserManager/CheckSelfRecordInfoPanel");
        }

        public override void Init()
        {
            base.Init();
            // Every lookup is by path relative to Root, so a child renamed or moved in the prefab
            // is no longer found by its field.
            mBackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt"); 
            mPrintBt = GameObjectTool.GetChildUIScript<Button>(Root, "PrintBt"); 
            mtx_hospitalName = GameObjectTool.GetChildUIScript<Text>(Root, "tx_hospitalName"); 
            mtx = GameObjectTool.GetChildUIScript<Text>(Root, "tx");
            mtx_creatTime=GameObjectTool.GetChildUIScript<Text>(Root,"tx_creatTime");
            //档案信息
            mtx_name = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_name");
            mtx_sex = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_sex");
            mtx_birthday = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_birthday");
            mtx_phone = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_phone");
            //视力状态
            mtx_nude_right = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_nude_right");
            mtx_nude_left = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_nude_left");
            mtx_cav_right = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_cav_right");
            mtx_cav_left = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_cav_left");
            //检查数据
            mtx_Rds = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Rds");
            mtx_Rdc = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Rdc");
            mtx_Rquguang= GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Rquguang");
            mtx_Lds = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Lds");
            mtx_Ldc = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Ldc");
            mtx_Lquguang = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Lquguang");
            //集明与格氏
            mtx_JMYGF_D = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_JMYGF_D");
            mtx_JMYGF_DSC = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_JMYGF_DSC");
            mtx_JMYGF_DCC = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_JMYGF_DCC");
            mtx_JMYGF_N = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_JMYGF_N");
            mtx_JMYGF_NSC = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_JMYGF_NSC");
            mtx_JMYGF_NCC = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_JMYGF_NCC");

            //遮盖十阳
            mtx_ZGSY_D = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_ZGSY_D");
            mtx_ZGSY_DACT = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_ZGSY_DACT");
            mtx_ZGSY_DUCT = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_ZGSY_DUCT");
            mtx_ZGSY_N = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_ZGSY_N");
            mtx_ZGSY_NACT = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_ZGSY_NACT");
            mtx_ZGSY_NUCT = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_ZGSY_NUCT");

            //已加视偏与相视
            mtx_YJSPYXS_PACT = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_YJSPYXS_PACT");
            mtx_YJSPYXS_vonGraefe = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_YJSPYXS_vonGraefe");

            //减加视偏与相视
            mtx_JJSPYXS_PACT = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_JJSPYXS_PACT");
            mtx_JJSPYXS_vonGraefe = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_JJSPYXS_vonGraefe");

            //调节阳性反应
            mtx_ACA = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_ACA");
            mtx_Z100D = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_Z100D");
            mtx_F100D = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_F100D");

            //BBC
            mtx_BBC = GameObjectTool.GetChildUIScript<Text>(Root,"ScrollView/Viewport/Content/info/tx_BBC");

            //集光反应与调节功能检查
            mtx_NPA  = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_NPA");
            mtx_PRA  = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_PRA");
                       
            // The amplitude labels have no section comment of their own but are filled from amparg
            // in RefreshModel, in OD, OS, OU order.
            mtx_AMP_OD = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_AMP_OD");
            mtx_AMP_OS = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_AMP_OS");
            mtx_AMP_OU = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_AMP_OU");

            //调节灵敏度
            mtx_TJLMD_OD = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_TJLMD_OD");
            mtx_TJLMD_OS = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_TJLMD_OS");
            mtx_TJLMD_OU = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_TJLMD_OU");

            //NPC
            mtx_NPC= GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_NPC");

            //融像性集合
            mtx_YJRXFW_BL_1 = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_YJRXFW_BL_1");
            mtx_YJRXFW_BL_2 = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_YJRXFW_BL_2");
            mtx_YJRXFW_BL_3 = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_YJRXFW_BL_3");

            mtx_YJRXFW_BO_1 = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_YJRXFW_BO_1");
            mtx_YJRXFW_BO_2 = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_YJRXFW_BO_2");
            mtx_YJRXFW_BO_3 = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_YJRXFW_BO_3");

            //融像性发散
            mtx_JJRXFW_BL_1 = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_JJRXFW_BL_1");
            mtx_JJRXFW_BL_2 = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_JJRXFW_BL_2");
            mtx_JJRXFW_BL_3 = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_JJRXFW_BL_3");

            mtx_JJRXFW_BO_1 = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_JJRXFW_BO_1");
            mtx_JJRXFW_BO_2 = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_JJRXFW_BO_2");
            mtx_JJRXFW_BO_3 = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_JJRXFW_BO_3");

            //worth4点
            mtx_WORTH_33CM = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_WORTH_33CM");
            mtx_WORTH_1M = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_WORTH_1M");
            mtx_WORTH_2M = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_WORTH_2M");
            mtx_WORTH_3M = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_WORTH_3M");
            mtx_WORTH_4M = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_WORTH_4M");
            mtx_WORTH_5M = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/info/tx_WORTH_5M");
            // Like the print button, the save button sits directly under Root rather than inside
            // the scroll content.
            mSaveBt = GameObjectTool.GetChildUIScript<Button>(Root, "SaveBt");
            // The scene search runs only while the field is still empty, so a later Init on the
            // same instance reuses the component already found.
            if (mReportViewScreenshot == null)
            {
                mReportViewScreenshot = GameObject.Find("CanvasScreenshot/ReportViewScreenshot").GetComponentInChildren<ReportViewScreenshot>();
            }
        }

        public override void InitEvent()
        {
            base.InitEvent();
            mBackBt.onClick.AddListener(OnBackClick);
            // Both buttons share one handler: true takes the printer JSON path, false takes the
            // screenshot save path.
            mPrintBt.onClick.AddListener(() => OnPrintClick(true));
            mSaveBt.onClick.AddListener(() => OnPrintClick(false));
        }

        public void RefreshModel(Model_cmd_manualentryt_idsuc mod)
        {
            // A null reply is logged and ignored, keeping the labels and mModel from the previous
            // record.
            if (mod == null)
            {
                Logger.LogError("CheckSelfRecordInfoView RefreshModel mod==null");
                return;
            }

            // Stored before the labels are filled, so the print and save buttons work from the
            // record now on screen.
            mModel=mod;

            // The title is the hospital name from UserManager followed by the fixed report
            // heading.
            GameObjectTool.SetText(mtx_hospitalName, UserManager.HospitalName + "检查结果记录表");
            //档案信息
            GameObjectTool.SetText(mtx_name, mModel.realname);
            GameObjectTool.SetText(mtx_sex,mModel.sex);
            // Both the birthday and the creation time are formatted through Tool.GetDateStr with
            // the same year-month-day pattern.
            GameObjectTool.SetText(mtx_birthday, Tool.GetDateStr(mModel.birthday,"yyyy年MM月dd日"));
            GameObjectTool.SetText(mtx_phone,mModel.telphone);
            GameObjectTool.SetText(mtx_creatTime, Tool.GetDateStr(mModel.createtime, "yyyy年MM月dd日"));
            //视力状态
            GameObjectTool.SetText(mtx_nude_right,mModel.lrighteye);
            GameObjectTool.SetText(mtx_nude_left,mModel.llefteye);
            GameObjectTool.SetText(mtx_cav_right, mModel.jrighteye);
            GameObjectTool.SetText(mtx_cav_left,mModel.jlefteye);

            // Refraction values are written as the raw strings from the reply, right eye first and
            // then left eye.
            GameObjectTool.SetText(mtx_Rds, mModel.rds);
            GameObjectTool.SetText(mtx_Rdc,mModel.rdc);
            GameObjectTool.SetText(mtx_Rquguang, mModel.rquguang);

            GameObjectTool.SetText(mtx_Lds, mModel.lds);
            GameObjectTool.SetText(mtx_Ldc,mModel.ldc);
            GameObjectTool.SetText(mtx_Lquguang, mModel.lquguang);

            //集明与格氏
            SetContentToText(mModel.hirschbengarg, mtx_JMYGF_DSC, mtx_JMYGF_DCC, mtx_JMYGF_NSC, mtx_JMYGF_NCC);

            //遮盖十阳
            SetContentToText(mModel.covertestarg, mtx_ZGSY_DACT, mtx_ZGSY_DUCT, mtx_ZGSY_NACT, mtx_ZGSY_NUCT);

            //已加视偏与相视
            SetContentToText(mModel.dlparg, mtx_YJSPYXS_PACT, mtx_YJSPYXS_vonGraefe);

            //减加视偏与相视
            SetContentToText(mModel.nlparg, mtx_JJSPYXS_PACT, mtx_JJSPYXS_vonGraefe);

            //调节阳性反应
            SetContentToText(mModel.acaarg, mtx_ACA, mtx_Z100D, mtx_F100D);

            //BBC
            GameObjectTool.SetText(mtx_BBC, mModel.bccarg);

            //集光反应与调节功能检查
            SetContentToText(mModel.nrapraarg, mtx_NPA, mtx_PRA);

            // Three parts go to OD, OS and OU in that order. Every grouped field around this call
            // follows the same rule: part i goes to the i-th label listed. The six-label calls
            // take the three BL values first, then the three BO values.
            SetContentToText(mModel.amparg, mtx_AMP_OD, mtx_AMP_OS, mtx_AMP_OU);

            //调节灵敏度
            SetContentToText(mModel.senadjustmentarg, mtx_TJLMD_OD, mtx_TJLMD_OS, mtx_TJLMD_OU);

            //NPC
            GameObjectTool.SetText(mtx_NPC, mModel.npcarg);

            //融像性集合
            SetContentToText(mModel.rifrarg, mtx_YJRXFW_BL_1, mtx_YJRXFW_BL_2, mtx_YJRXFW_BL_3,
                mtx_YJRXFW_BO_1, mtx_YJRXFW_BO_2, mtx_YJRXFW_BO_3);

            //融像性发散
            SetContentToText(mModel.crfrarg, mtx_JJRXFW_BL_1, mtx_JJRXFW_BL_2, mtx_JJRXFW_BL_3,
                mtx_JJRXFW_BO_1, mtx_JJRXFW_BO_2, mtx_JJRXFW_BO_3);

            //worth4点
            SetContentToText(mModel.worth4arg, mtx_WORTH_33CM, mtx_WORTH_1M, mtx_WORTH_2M,
                mtx_WORTH_3M, mtx_WORTH_4M, mtx_WORTH_5M);
        }

        /// <summary>
        /// Splits content on ';' and writes part i to args[i], so the labels must be passed in the
        /// same order as the parts in the string. For example "0.5;1.0;0.8" with the OD, OS and OU
        /// labels shows 0.5, 1.0 and 0.8. Parts beyond the number of labels are ignored.
        /// </summary>
        private void SetContentToText(string content, params Text[] args)
        {
            // Null, empty or whitespace-only content clears every target label, so a missing test
            // section shows blank instead of an older record's values.
            if (string.IsNullOrWhiteSpace(content))
            {
                foreach (Text target in args)
                {
                    GameObjectTool.SetText(target, "");
                }
                return;
            }

            string[] contentSplit = content.Split(';');
            // Too few parts is logged and every target is left as it was, none of them partly
            // updated; for example "1;2" against four labels changes nothing. An empty part
            // between two semicolons still counts and writes an empty string.
            if (contentSplit.Length < args.Length)
            {
                Logger.LogError(string.Format("SetContentToText Error.arr.Length <args.Length,args.Length:{0},content:{1}", args.Length, content));
                return;
            }

            for (int i = 0; i < args.Length; i++)
            {
                GameObjectTool.SetText(args[i], contentSplit[i]);
            }
        }

        private void OnBackClick()
        {
            // Plays the shared button sound before acting, as the print and save handler does too.
            SourceManager.Instance.PlayButtonAudio();
            // Destroys the panel, whereas the logic's close command only hides it.
            UIPanelManager.DestroyPanel(this);
        }

        void OnPrintClick(bool isPrint)
        {
            SourceManager.Instance.PlayButtonAudio();
            // Ticks / 10000 turns the current time into milliseconds, since one tick is 100
            // nanoseconds. While that value is still below LastPrintTime + 5, the press is refused
            // with a tip dialog, for both printing and saving.
            if (mReportViewScreenshot.LastPrintTime + 5 > (System.DateTime.Now.Ticks / 10000))
            {
                // The tip's confirm callback does nothing; the dialog only informs.
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("提示", "操作过于频繁，请稍后重试！！", "确认", () => { }));
                return;
            }
            if (isPrint)
            {
                PrinterCheckSelfData printerCheckSelfData = new PrinterCheckSelfData();
                // The record is mapped through PrinterCheckSelfData.SetData and serialised with
                // JsonUtility, and the same JSON is used whether the printer is connected now or
                // later.
                string printerJson = JsonUtility.ToJson(printerCheckSelfData.SetData(mModel));
                // With a printer already connected the job goes straight out. Otherwise the JSON
                // and job type 3 travel in a PrinterContentData to the printer panel, which sends
                // them once a connection succeeds.
                if (SQSingleton<Printer>.Instance.HadPrinterConnected())
                {
                    SQSingleton<Printer>.Instance.PrinterContent(3, printerJson);
                }
                else
                {
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PRINTER_OPEN", new PrinterContentData(3, printerJson));
                }
                // Printing stops here, so the screenshot call below runs only for the save button
                // and always receives false.
                return;
            }
            mReportViewScreenshot.PrintCheckSelfRecordInfo(isPrint, mModel);
        }


        public override void OnShow()
        {
            base.OnShow();
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

    }
}
