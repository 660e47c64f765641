/*
 * Drives a panel that either adds a new user or edits an existing one. Init finds every widget
 * under Root by its hierarchy path, InitEvent attaches the button and field handlers, and OnShow
 * picks add or edit mode from m_params before InitView fills the form from mPlayer. Three numeric
 * settings each live in a field, an input box, a slider and its labels: training time from 1 to
 * 30, eye distance from 52 to 76, and jaw distance from 84 to 123 in steps of 0.5. The input and
 * slider handlers keep these four views in step through the Sync methods. SendNetReq reads the
 * form and turns the settings into stored offsets, then sends a create request, or in edit mode an
 * update, device, state and manual-entry requests as the changes call for. InitEvent and OnShow
 * use the fields that Init fills, so Init has to run first.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Text;
using MyopiaControl.Scripts;
using UnityEngine;
using DG.Tweening;
using SpringGUI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 用户参数设置
    /// </summary>
    public class UserAddParameView : BasePanelAdapter
    {
        private Button BackBt;
        private Text mTitleTx;
        /// <summary>
        /// Content rectangle of the scroll view. Its height is set to 4300, 2100 or 2030 depending
        /// on whether the exam-entry section is open, closed or not offered.
        /// </summary>
        private RectTransform mScrollContent;
        /// <summary>
        /// Row that shows the user's training count. It is visible only in edit mode, and InitView
        /// writes its child "Text" label.
        /// </summary>
        private GameObject mTxTimes;
        private Button searchingBt;
        private Button ConfirmBt;

        /// <summary>
        /// Submit button for edit mode. It calls SendNetReq(2), while ConfirmBt calls SendNetReq(1)
        /// in add mode.
        /// </summary>
        private Button SureBt;

        /// <summary>
        /// Delete button, shown only in edit mode, so mPlayer is set whenever it can be clicked.
        /// </summary>
        private Button DelBt;

        private InputField NameInput;
        private InputField PhoneInput;
        /// <summary>
        /// Caption label of SexDropdown. SendNetReq sends the displayed option text as the sex
        /// value instead of the dropdown index.
        /// </summary>
        private Text SexText;
        private Text AgeText;
        private Dropdown SexDropdown;
        /// <summary>
        /// The four eye-value dropdowns share one option list of 16 strings built in Init.
        /// GetEyeValue maps stored values to indices in that list.
        /// </summary>
        private Dropdown NudeRightInput;
        private Dropdown NudeLeftInput;
        private Dropdown CVARightInput;
        private Dropdown CVALeftInput;
        private InputField RightDSInput;
        private InputField LeftDSInput;
        private InputField RightDCInput;
        private InputField LeftDCInput;
        /// <summary>
        /// Free-text C fields. Unlike the DS and DC fields, they get no end-edit formatting and are
        /// sent exactly as typed.
        /// </summary>
        private InputField RightCInput;
        private InputField LeftCInput;
        private InputField TrainTimeInput;
        private InputField EyeDistanceInput;
        private InputField JawDistanceInput;
        private Text EyeDistanceText;
        private Text JawDistanceText;
        private Slider TrainTimeSlider;
        private Slider EyeDistanceSlider;
        private Slider JawDistanceSlider;
        private Text TrainTimeSText;
        private Text EyeDistanceSText;
        private Text JawDistanceSText;
        private Text TrainTimeSBeginText;
        private Text TrainTimeSEndText;
        private Text EyeDistanceSBeginText;
        private Text EyeDistanceSEndText;
        private Text JawDistanceSBeginText;
        private Text JawDistanceSEndText;
        /// <summary>
        /// Training time in minutes. It is sent as TrainTime * 60 seconds and restored from
        /// Intervalbreaktime / 60.
        /// </summary>
        private int TrainTime;
        /// <summary>
        /// Eye distance in millimetres. It is sent as an offset from 52, so 60 travels as 8.
        /// </summary>
        private int EyeDistance;
        /// <summary>
        /// Jaw distance in millimetres, kept on 0.5 steps. It is sent as the number of half-steps
        /// above 84, so 89 travels as 10.
        /// </summary>
        private float JawDistance;
        private DatePicker datePicker;

        /// <summary>
        /// User being edited. It is null in add mode, so every path that reads it has to be
        /// reachable only in edit mode.
        /// </summary>
        private PlayerUnit mPlayer;

        private ScrollRect mView;

        /// <summary>
        /// 是否打开了录入的面板
        /// </summary>
        private Toggle mSelfLuRuToggle_f;

        /// <summary>
        /// Container of all the exam-entry fields. It is shown or hidden together with the
        /// scroll-content height change.
        /// </summary>
        private GameObject mLuRuPanel_f;

        /// <summary>
        /// 近视验光数据
        /// </summary>
        private InputField mDSCInput_f;
        private InputField mDCCInput_f;
        private InputField mNSCInput_f;
        private InputField mNCCInput_f;
        /// <summary>
        ///遮挡双眼视功能
        /// </summary>
        private InputField mDACTInput_f;
        private InputField mDUCTInput_f;
        private InputField mNACTInput_f;
        private InputField mNUCTInput_f;
        /// <summary>
        /// 远近视功能
        /// </summary>
        private InputField mYJPACTInput_f;
        private InputField mYJvonGraefeInput_f;
        private InputField mJJPACTInput_f;
        private InputField mJJvonGraefeInput_f;
        /// <summary>
        /// 调节功能
        /// </summary>
        private InputField mACAInput_f;
        private InputField mZ100DInput_f;
        private InputField mF100DInput_f;
        /// <summary>
        /// BCC
        /// </summary>
        private InputField mBCCInput_f;
        /// <summary>
        /// 正负相对调节
        /// </summary>
        private InputField mNRAInput_f;
        private InputField mPRAInput_f;
        /// <summary>
        /// 调节幅度
        /// </summary>
        private InputField mAMPODInput_f;
        private InputField mAMPOSInput_f;
        private InputField mAMPOUInput_f;
        /// <summary>
        /// 调节灵敏度
        /// </summary>
        private InputField mTJLMDODInput_f;
        private InputField mTJLMDOSInput_f;
        private InputField mTJLMDOUInput_f;
        /// <summary>
        /// NPC
        /// </summary>
        private InputField mNPCInput_f;
        /// <summary>
        /// 远距 BI 融像范围
        /// </summary>
        private InputField m5MBI01Input_f;
        private InputField m5MBI02Input_f;
        private InputField m5MBI03Input_f;
        ///<summary>
        ///远距 BO 融像范围
        ///</summary>
        private InputField m5MBO01Input_f;
        private InputField m5MBO02Input_f;
        private InputField m5MBO03Input_f;
        /// <summary>
        /// 近距 BI 融像范围
        /// </summary>
        private InputField m50CMBI01Input_f;
        private InputField m50CMBI02Input_f;
        private InputField m50CMBI03Input_f;
        /// <summary>
        /// 近距 BO 融像范围
        /// </summary>
        private InputField m50CMBO01Input_f;
        private InputField m50CMBO02Input_f;
        private InputField m50CMBO03Input_f;

        /// <summary>
        /// Worth 四点法
        /// </summary>
        private InputField mWorth33CMInput_f;
        private InputField mWorth1MInput_f;
        private InputField mWorth2MInput_f;
        private InputField mWorth3MInput_f;
        private InputField mWorth4MInput_f;
        private InputField mWorth5MInput_f;

        /// <summary>
        ///是否是添加
        /// </summary>
        private bool mIsAddUserParamView;
        /// <summary>
        /// In edit mode this dropdown holds either one placeholder option or two options. Index 1
        /// exists only in the second case, and SendNetReq reads it as a request to leave the
        /// training state. CheckStateDp works the same way for the check state.
        /// </summary>
        private Dropdown TrainStateDp;
        private Dropdown CheckStateDp;
        /// <summary>
        /// Key string that identifies this panel.
        /// </summary>
        public static string PanelName
        {
            get { return "PANEL_USERADDPARAME_VIEW"; }
        }
        /// <summary>
        /// Marks the panel as content at level 1 and records the prefab path that holds the
        /// hierarchy Init walks.
        /// </summary>
        public UserAddParameView()
        {
            this.panelType = EPanelType.Content;
            this.panelLevel = 1;
            this.SetPanelPrefabPath("UI/UserManager/AddUserPanel");
        }

        public override void Init()
        {
            // Every lookup is by path under Root, so these strings must match the prefab hierarchy
            // exactly, including node names such as "RighyEYEDp" and "Handle Slide Area".
            mScrollContent = GameObjectTool.GetChildUIScript<RectTransform>(Root, "ScrollView/Viewport/Content");
            mTxTimes = GameObjectTool.FindChildObj(Root, "ScrollView/Viewport/Content/tx_times");
            mTitleTx = GameObjectTool.GetChildUIScript<Text>(Root, "TitleImg/title");
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
            searchingBt = GameObjectTool.GetChildUIScript<Button>(Root, "ScrollView/Viewport/Content/searchingBt");
            ConfirmBt = GameObjectTool.GetChildUIScript<Button>(Root, "ConfirmBt");
            SureBt = GameObjectTool.GetChildUIScript<Button>(Root, "SureBt");
            DelBt = GameObjectTool.GetChildUIScript<Button>(Root, "DelBt");
            mView = GameObjectTool.GetChildUIScript<ScrollRect>(Root, "ScrollView");
            NameInput = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/NameGo/Input");
            PhoneInput = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/PhoneGo/Input");
            SexText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/SexDropDown/Label");
            AgeText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/AgeGo/DatePicker/DateText");
            SexDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "ScrollView/Viewport/Content/SexDropDown");
            NudeRightInput = GameObjectTool.GetChildUIScript<Dropdown>(Root, "ScrollView/Viewport/Content/NudeEyeGo/RighyEYEDp");
            NudeLeftInput = GameObjectTool.GetChildUIScript<Dropdown>(Root, "ScrollView/Viewport/Content/NudeEyeGo/LeftEYEDp");
            CVARightInput = GameObjectTool.GetChildUIScript<Dropdown>(Root, "ScrollView/Viewport/Content/CVAEyeGo/RighyEYEDp");
            CVALeftInput = GameObjectTool.GetChildUIScript<Dropdown>(Root, "ScrollView/Viewport/Content/CVAEyeGo/LeftEYEDp");
            RightDSInput = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LightStateGo/RightDSInput");
            LeftDSInput = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LightStateGo/LeftDSInput");
            RightDCInput = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LightStateGo/RightDCInput");
            LeftDCInput = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LightStateGo/LeftDCInput");
            RightCInput = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LightStateGo/RightCInput");
            LeftCInput = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LightStateGo/LeftCInput");
            datePicker = GameObjectTool.GetChildUIScript<DatePicker>(Root, "ScrollView/Viewport/Content/AgeGo/DatePicker");
            TrainTimeInput = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/TrainTime/Input");
            EyeDistanceInput = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/EyeDistance/Input");
            JawDistanceInput = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/JawDistance/Input");
            EyeDistanceText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/EyeDistance/NumTx");
            JawDistanceText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/JawDistance/NumTx");
            TrainTimeSlider = GameObjectTool.GetChildUIScript<Slider>(Root, "ScrollView/Viewport/Content/TrainTime/Slider");
            EyeDistanceSlider = GameObjectTool.GetChildUIScript<Slider>(Root, "ScrollView/Viewport/Content/EyeDistance/Slider");
            JawDistanceSlider = GameObjectTool.GetChildUIScript<Slider>(Root, "ScrollView/Viewport/Content/JawDistance/Slider");
            TrainTimeSText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/TrainTime/Slider/Handle Slide Area/Handle/bg/Num");
            EyeDistanceSText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/EyeDistance/Slider/Handle Slide Area/Handle/bg/Num");
            JawDistanceSText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/JawDistance/Slider/Handle Slide Area/Handle/bg/Num");
            TrainTimeSBeginText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/TrainTime/Slider/begin");
            TrainTimeSEndText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/TrainTime/Slider/end");
            EyeDistanceSBeginText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/EyeDistance/Slider/begin");
            EyeDistanceSEndText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/EyeDistance/Slider/end");
            // The jaw slider's begin and end labels sit under "Handle Slide Area", unlike the
            // labels of the other two sliders, which sit directly under the slider.
            JawDistanceSBeginText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/JawDistance/Slider/Handle Slide Area/begin");
            JawDistanceSEndText = GameObjectTool.GetChildUIScript<Text>(Root, "ScrollView/Viewport/Content/JawDistance/Slider/Handle Slide Area/end");


            mSelfLuRuToggle_f = GameObjectTool.GetChildUIScript<Toggle>(Root, "ScrollView/Viewport/Content/SelfLuRuToggle_f");
            // Found as a plain GameObject rather than a component, because it is only ever shown
            // or hidden.
            mLuRuPanel_f = GameObjectTool.FindChildObj(Root, "ScrollView/Viewport/Content/LuRuPanel_f");
            TrainStateDp = GameObjectTool.GetChildUIScript<Dropdown>(Root, "ScrollView/Viewport/Content/TrainCheckState/TrainStateDown");
            CheckStateDp = GameObjectTool.GetChildUIScript<Dropdown>(Root, "ScrollView/Viewport/Content/TrainCheckState/CheckStateDown");

            // The exam-entry fields are looked up on the first show whatever the account; OnShow
            // and SendNetReq decide on each opening whether the section is used.
            {
                //近视验光数据
                mDSCInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/JMYGFGo/DSCInput_f");
                mDCCInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/JMYGFGo/DCCInput_f");
                mNSCInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/JMYGFGo/NSCInput_f");
                mNCCInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/JMYGFGo/NCCInput_f");
                ///<summary>
                /// 遮挡双眼视功能
                ///</summary>
                mDACTInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/ZGSYGo/DACTInput_f");
                mDUCTInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/ZGSYGo/DUCTInput_f");
                mNACTInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/ZGSYGo/NACTInput_f");
                mNUCTInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/ZGSYGo/NUCTInput_f");
                /// <summary>
                /// 远近视功能
                /// </summary>
                mYJPACTInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/YJSPYXSGo/YJPACTInput_f");
                mYJvonGraefeInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/YJSPYXSGo/YJvonGraefeInput_f");
                mJJPACTInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/JJSPYXSGo/JJPACTInput_f");
                mJJvonGraefeInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/JJSPYXSGo/JJvonGraefeInput_f");
                ///<summary>
                /// 调节功能
                ///</summary> 
                mACAInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/ACAGo/ACAInput_f");
                mZ100DInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/ACAGo/Z100DInput_f");
                mF100DInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/ACAGo/F100DInput_f");

                /// <summary>
                /// BCC
                /// </summary>
                mBCCInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/BCCGo/BCCInput_f");

                /// <summary>
                /// 正负相对调节
                /// </summary>
                mNRAInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/NRAPRAGo/NRAInput_f");
                mPRAInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/NRAPRAGo/PRAInput_f");

                /// <summary>
                /// 调节幅度
                /// </summary>
                mAMPODInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/AMPGo/AMPODInput_f");
                mAMPOSInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/AMPGo/AMPOSInput_f");
                mAMPOUInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/AMPGo/AMPOUInput_f");

                /// <summary>
                /// 调节灵敏度
                /// </summary>
                mTJLMDODInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/TJLMDGo/TJLMDODInput_f");
                mTJLMDOSInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/TJLMDGo/TJLMDOSInput_f");
                mTJLMDOUInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/TJLMDGo/TJLMDOUInput_f");

                /// <summary>
                /// NPC
                /// </summary>
                mNPCInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/NPCGo/NPCInput_f");

                /// <summary>
                /// 远距 BI 融像范围
                /// </summary>
                m5MBI01Input_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/YJRXFWGo/5MBI01Input_f");
                m5MBI02Input_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/YJRXFWGo/5MBI02Input_f");
                m5MBI03Input_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/YJRXFWGo/5MBI03Input_f");
                ///<summary>
                ///远距 BO 融像范围
                ///</summary>
                m5MBO01Input_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/YJRXFWGo/5MBO01Input_f");
                m5MBO02Input_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/YJRXFWGo/5MBO02Input_f");
                m5MBO03Input_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/YJRXFWGo/5MBO03Input_f");

                /// <summary>
                /// 近距 BI 融像范围
                /// </summary>
                m50CMBI01Input_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/JJRXFWGo/50CMBI01Input_f");
                m50CMBI02Input_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/JJRXFWGo/50CMBI02Input_f");
                m50CMBI03Input_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/JJRXFWGo/50CMBI03Input_f");
                /// <summary>
                ///近距 BO 融像范围
                /// </summary>
                m50CMBO01Input_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/JJRXFWGo/50CMBO01Input_f");
                m50CMBO02Input_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/JJRXFWGo/50CMBO02Input_f");
                m50CMBO03Input_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/JJRXFWGo/50CMBO03Input_f");

                /// <summary>
                /// Worth 四点法
                /// </summary>
                mWorth33CMInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/Worth4DotsGo/Worth33CMInput_f");
                mWorth1MInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/Worth4DotsGo/Worth1MInput_f");
                mWorth2MInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/Worth4DotsGo/Worth2MInput_f");
                mWorth3MInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/Worth4DotsGo/Worth3MInput_f");
                mWorth4MInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/Worth4DotsGo/Worth4MInput_f");
                mWorth5MInput_f = GameObjectTool.GetChildUIScript<InputField>(Root, "ScrollView/Viewport/Content/LuRuPanel_f/Worth4DotsGo/Worth5MInput_f");

            }
            // Builds one option list and assigns that same list instance to all four eye
            // dropdowns. The strings run in ascending order, matching the thresholds in
            // GetEyeValue, so the positions in both places have to stay aligned.
            List<Dropdown.OptionData> provinceDatas = new List<Dropdown.OptionData>();
            var options = new string[] { "0.1", "0.12", "0.15", "0.2", "0.25", "0.3", "0.4", "0.5", "0.6", "0.7", "0.8", "0.9", "1.0", "1.2", "1.5", "2.0" };
            for (int i = 0; i < options.Length; i++)
            {
                provinceDatas.Add(new Dropdown.OptionData(options[i]));
            }
            NudeRightInput.options = NudeLeftInput.options = CVARightInput.options = CVALeftInput.options = provinceDatas;
            // Index 14 is "1.5". InitView and GetEyeValue use the same index as their default.
            NudeRightInput.value = NudeLeftInput.value = CVARightInput.value = CVALeftInput.value = 14;
        }

        public override void InitEvent()
        {
            // The handlers below are added on each call. Calling InitEvent twice would attach
            // every listener twice.
            base.InitEvent();
            BackBt.onClick.AddListener(OnBackBt);
            searchingBt.onClick.AddListener(OnsearchingBt);
            ConfirmBt.onClick.AddListener(OnConfirmBt);
            SureBt.onClick.AddListener(OnSureBtClick);
            DelBt.onClick.AddListener(OnDelBtClick);
            // The four DS and DC fields are reformatted when editing ends into a signed value with
            // two decimals. For example, "0.5" becomes "+0.50", "-1.234" becomes "-1.23", and text
            // that does not parse becomes "".
            RightDSInput.onEndEdit.AddListener(arg0 => EndInputDecimal2(RightDSInput, arg0));
            LeftDSInput.onEndEdit.AddListener(arg0 => EndInputDecimal2(LeftDSInput, arg0));
            RightDCInput.onEndEdit.AddListener(arg0 => EndInputDecimal2(RightDCInput, arg0));
            LeftDCInput.onEndEdit.AddListener(arg0 => EndInputDecimal2(LeftDCInput, arg0));
            // A typed value is parsed, clamped to the setting's range and passed to the matching
            // Sync method, which rewrites the box and moves the slider.
            TrainTimeInput.onEndEdit.AddListener(OnTrainTimeInputEndEdit);
            EyeDistanceInput.onEndEdit.AddListener(OnEyeDistanceInputEndEdit);
            JawDistanceInput.onEndEdit.AddListener(OnJawDistanceInputEndEdit);
            // The slider handlers turn the normalised slider position into a snapped value. Sync
            // then writes the snapped position back to the slider, which raises the slider event
            // again with that snapped position.
            TrainTimeSlider.onValueChanged.AddListener(OnTrainTimeSliderChanged);
            EyeDistanceSlider.onValueChanged.AddListener(OnEyeDistanceSliderChanged);
            JawDistanceSlider.onValueChanged.AddListener(OnJawDistanceSliderChanged);

            mSelfLuRuToggle_f.onValueChanged.AddListener(OnSelfLuRuToogleChanged);

            // Attached to every exam field, as Init looks them all up.
            {
                ///<summary>
                /// 监听棱镜度输入值 处理特殊值 lt
                ///</summary>
                mYJPACTInput_f.onEndEdit.AddListener((c) => { mYJPACTInput_f.text = AppendPrismUnit(c); });
                mYJvonGraefeInput_f.onEndEdit.AddListener((c) => { mYJvonGraefeInput_f.text = AppendPrismUnit(c); });
                mJJPACTInput_f.onEndEdit.AddListener((c) => { mJJPACTInput_f.text = AppendPrismUnit(c); });
                mJJvonGraefeInput_f.onEndEdit.AddListener((c) => { mJJvonGraefeInput_f.text = AppendPrismUnit(c); });

                m5MBI01Input_f.onEndEdit.AddListener((c) => { m5MBI01Input_f.text = AppendPrismUnit(c); });
                m5MBI02Input_f.onEndEdit.AddListener((c) => { m5MBI02Input_f.text = AppendPrismUnit(c); });
                m5MBI03Input_f.onEndEdit.AddListener((c) => { m5MBI03Input_f.text = AppendPrismUnit(c); });
                m5MBO01Input_f.onEndEdit.AddListener((c) => { m5MBO01Input_f.text = AppendPrismUnit(c); });
                m5MBO02Input_f.onEndEdit.AddListener((c) => { m5MBO02Input_f.text = AppendPrismUnit(c); });
                m5MBO03Input_f.onEndEdit.AddListener((c) => { m5MBO03Input_f.text = AppendPrismUnit(c); });
                // m50CMBI02Input_f and m50CMBO02Input_f are left out of this list because they get
                // their own sign checks below.
                m50CMBI01Input_f.onEndEdit.AddListener((c) => { m50CMBI01Input_f.text = AppendPrismUnit(c); });
                m50CMBI03Input_f.onEndEdit.AddListener((c) => { m50CMBI03Input_f.text = AppendPrismUnit(c); });
                m50CMBO01Input_f.onEndEdit.AddListener((c) => { m50CMBO01Input_f.text = AppendPrismUnit(c); });
                m50CMBO03Input_f.onEndEdit.AddListener((c) => { m50CMBO03Input_f.text = AppendPrismUnit(c); });
                // The three TJLMD fields only reject negative numbers. They never get a "Δ"
                // suffix.
                mTJLMDODInput_f.onEndEdit.AddListener((c) => { ClearIfNegative(c, mTJLMDODInput_f); });

                mTJLMDOSInput_f.onEndEdit.AddListener((c) => { ClearIfNegative(c, mTJLMDOSInput_f); });

                mTJLMDOUInput_f.onEndEdit.AddListener((c) => { ClearIfNegative(c, mTJLMDOUInput_f); });

                // "Δ" is removed before parsing, so both "5" and "5Δ" count as 5: the field is
                // cleared and a tip is shown. Zero or negative input such as "-3" becomes "-3Δ".
                // Text that does not parse still gets "Δ" appended.
                m50CMBI02Input_f.onEndEdit.AddListener((c) =>
                {
                    decimal value;
                    if (decimal.TryParse(c.Replace("Δ", ""), out value) && value > 0)
                    {
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("提示", "请输入小于等于零的参数", "确认", () => { }));
                        ;
                        m50CMBI02Input_f.text = "";
                    }
                    else m50CMBI02Input_f.text = AppendPrismUnit(c);
                });

                // The mirror of the rule above: a negative value is cleared with a tip. Zero or
                // positive input such as "4" becomes "4Δ".
                m50CMBO02Input_f.onEndEdit.AddListener((c) =>
                {
                    decimal value;
                    if (decimal.TryParse(c.Replace("Δ", ""), out value) && value < 0)
                    {
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("提示", "请输入大于等于零的参数", "确认", () => { }));
                        ;
                        m50CMBO02Input_f.text = "";
                    }
                    else m50CMBO02Input_f.text = AppendPrismUnit(c);
                });

                // Accepts whole numbers from 2 to 5. An integer outside that range clears the
                // field and opens a tip. Text that is not an integer, such as "2.5" or "", is left
                // as typed. The other Worth fields have no check.
                mWorth33CMInput_f.onEndEdit.AddListener((c) =>
                {

                    int value;
                    if (int.TryParse(c, out value))
                    {
                        if (value < 2 || value > 5)
                        {
                            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("提示", "请输入正确的参数的参数[2,5]", "确认", () => { }));
                            ;
                            mWorth33CMInput_f.text = "";
                        }
                    }
                });
            }


        }

        /// <summary>
        /// Shows the entry panel and makes the content 4300 tall when the toggle is on. Otherwise
        /// it hides the panel and uses a height of 2100. Only the height of sizeDelta is changed;
        /// the width is kept.
        /// </summary>
        private void OnSelfLuRuToogleChanged(bool arg0)
        {
            // Vector2 is a value type, so the copy has to be edited and then assigned back for the
            // new size to take effect.
            Vector2 mSize = mScrollContent.sizeDelta;
            if (arg0)
            {
                GameObjectTool.SetActiveSelf(mLuRuPanel_f, true);
                mSize.y = 4300;

                mScrollContent.sizeDelta = mSize;
            }
            else
            {
                GameObjectTool.SetActiveSelf(mLuRuPanel_f, false);
                mSize.y = 2100;
                mScrollContent.sizeDelta = mSize;
            }
        }

        /// <summary>
        /// Empties the field for blank input. Otherwise it writes the parsed number with two
        /// decimals, so "3" becomes "3.00" and "abc" becomes "".
        /// </summary>
        void EndInputDecimal(InputField input, string arg0)
        {
            if (arg0 == "" || string.IsNullOrEmpty(arg0) || string.IsNullOrWhiteSpace(arg0))
            {
                input.text = "";
                return;
            }

            float result;
            if (float.TryParse(arg0, out result))
            {
                input.text = result.ToString("f2");
            }
            else input.text = "";
        }

        /// <summary>
        /// Blank input empties the field. Anything else goes through SetRefractiveStatus, which
        /// adds a sign and two decimals or returns "" for text it cannot parse.
        /// </summary>
        void EndInputDecimal2(InputField input, string arg0)
        {
            if (arg0 == "" || string.IsNullOrEmpty(arg0) || string.IsNullOrWhiteSpace(arg0))
            {
                input.text = "";
                return;
            }

            input.text = SetRefractiveStatus(arg0);
        }

        void OnTrainTimeInputEndEdit(string arg0)
        {
            int num;
            // Text that does not parse keeps the current TrainTime. The result is then clamped, so
            // "45" becomes 30 and "0" becomes 1.
            if (!int.TryParse(arg0, out num)) num = TrainTime;
            if (num < 1) num = 1;
            if (num > 30) num = 30;
            SyncTrainTime(num);
        }

        void OnEyeDistanceInputEndEdit(string arg0)
        {
            int num;
            // Text that does not parse keeps the current EyeDistance. The result is then clamped
            // to 52..76, so "80" becomes 76.
            if (!int.TryParse(arg0, out num)) num = EyeDistance;
            if (num < 52) num = 52;
            if (num > 76) num = 76;
            SyncEyeDistance(num);
        }

        void OnJawDistanceInputEndEdit(string arg0)
        {
            float num;
            // Clamps to 84..123 first and then rounds up to the next 0.5 step. For example, 90.2
            // leaves a remainder of about 0.2 and becomes 90.5, and 90.5 stays as it is. The upper
            // bound 123 is already on a step, so rounding cannot push a value past it.
            if (!float.TryParse(arg0, out num)) num = JawDistance;
            if (num < 84) num = 84;
            if (num > 123) num = 123;
            float nDistance = num % 0.5f;
            if (nDistance != 0) num = num - nDistance + 0.5f;
            SyncJawDistance(num);
        }

        void OnTrainTimeSliderChanged(float arg0)
        {
            // Maps the slider position 0..1 onto 1..30 and rounds any fraction up. Position 0.5
            // gives 15.5 and then 16; positions 0 and 1 give exactly 1 and 30.
            float num = arg0 * (30.0f - 1.0f) + 1.0f;
            float distance = num % 1;
            if (distance != 0) num = num - distance + 1;
            SyncTrainTime((int)num);
        }

        void OnEyeDistanceSliderChanged(float arg0)
        {
            // Maps 0..1 onto 52..76 and rounds up. Position 0.3 gives 59.2 and then 60; position
            // 0.5 gives exactly 64.
            float num = arg0 * (76.0f - 52.0f) + 52.0f;
            float distance = num % 1;
            if (distance != 0) num = num - distance + 1;
            SyncEyeDistance((int)num);
        }

        void OnJawDistanceSliderChanged(float arg0)
        {
            // Maps 0..1 onto 84..123 and rounds up to a 0.5 step. Position 0.1 gives 87.9, which
            // becomes 88.0; position 0.5 gives 103.5, which stays.
            float num = arg0 * (123.0f - 84.0f) + 84.0f;
            float nDistance = num % 0.5f;
            if (nDistance != 0) num = num - nDistance + 0.5f;
            SyncJawDistance(num);
        }
        public override void OnShow()
        {
            // When m_params is set it must be a UserParamViewMod, because its Player and mode are
            // read at once. Null params means add mode with an empty form.
            if (m_params != null)
            {
                UserParamViewMod mod = m_params as UserParamViewMod;
                mPlayer = mod.Player;
                mIsAddUserParamView = mod.IsAddUserParamView();
                // The training and check state row appears only when editing an existing user.
                GameObjectTool.FindChildObj(Root, "ScrollView/Viewport/Content/TrainCheckState").SetActive(!mIsAddUserParamView);
                if (!mIsAddUserParamView)
                {
                    // Offers the two training options only when the server training state is 1.
                    // Otherwise a single placeholder keeps the value at index 0, so SendNetReq
                    // never sees a request to leave training.
                    TrainStateDp.options = mPlayer.SvrTrainState != 1 ?
                        new List<Dropdown.OptionData>() { new Dropdown.OptionData("请选择") }
                        : new List<Dropdown.OptionData>() {
                        new Dropdown.OptionData("训练中"), new Dropdown.OptionData("退出训练")  };

                    CheckStateDp.options = mPlayer.SvrCheckState != 1 ?
                          new List<Dropdown.OptionData>() { new Dropdown.OptionData("请选择") }
                          : new List<Dropdown.OptionData>() {
                        new Dropdown.OptionData("检查中"), new Dropdown.OptionData("退出检查")  };
                    // Resets both dropdowns to the first option, so a choice from an earlier
                    // opening is not carried over.
                    TrainStateDp.value = 0;
                    CheckStateDp.value = 0;
                }
            }
            else
            {
                mPlayer = null;
                mIsAddUserParamView = true;
                GameObjectTool.FindChildObj(Root, "ScrollView/Viewport/Content/TrainCheckState").SetActive(false);
            }
            // Starts each opening with the entry toggle off. When this changes the toggle, its
            // listener collapses the panel.
            mSelfLuRuToggle_f.isOn = false;

            // The exam-entry section is offered only when UserManager.HasSelfLuRu is 1 and the
            // panel is in edit mode, because the entry request needs mPlayer.Pid.
            if (UserManager.HasSelfLuRu == 1 && !mIsAddUserParamView)
            {
                GameObjectTool.SetActiveSelf(mSelfLuRuToggle_f.gameObject, true);
                GameObjectTool.SetActiveSelf(mLuRuPanel_f, true);

                // Runs after the panel has been made active, so it ends with the panel hidden and
                // the content 2100 tall until the user turns the toggle on.
                OnSelfLuRuToogleChanged(false);
                // Clears every entry field so values typed for a previous user are not sent for
                // this one.
                InitLuRuView();
            }
            else
            {
                GameObjectTool.SetActiveSelf(mSelfLuRuToggle_f.gameObject, false);
                GameObjectTool.SetActiveSelf(mLuRuPanel_f, false);
                Vector2 mSize = mScrollContent.sizeDelta;
                // Height used when the entry section is not offered at all.
                mSize.y = 2030;
                mScrollContent.sizeDelta = mSize;
            }

            // Add mode shows Confirm and Search. Edit mode shows Sure, Delete and the training
            // count instead.
            ConfirmBt.gameObject.SetActive(mIsAddUserParamView);
            SureBt.gameObject.SetActive(!mIsAddUserParamView);
            DelBt.gameObject.SetActive(!mIsAddUserParamView);
            searchingBt.gameObject.SetActive(mIsAddUserParamView);
            mTxTimes.SetActive(!mIsAddUserParamView);

            mTitleTx.text = mIsAddUserParamView ? "添加用户" : "信息修改";
            // Runs last, after mPlayer and the mode are settled, because InitView reads both.
            InitView();
        }


        /// <summary>
        /// 视力值转换为下拉框索引
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        int GetEyeValue(string str)
        {

            // Returns the index of the first dropdown option at or above the parsed number. For
            // example, "0.35" gives 6 ("0.4"), "1.5" gives 14, anything above 1.5 gives 15
            // ("2.0"), and text that does not parse gives the default 14.
            float value;
            if (float.TryParse(str, out value))
            {
                if (value <= 0.1f)
                {
                    return 0;
                }
                else if (value <= 0.12f)
                {
                    return 1;
                }
                else if (value <= 0.15f)
                {
                    return 2;
                }
                else if (value <= 0.2f)
                {
                    return 3;
                }
                else if (value <= 0.25f)
                {
                    return 4;
                }
                else if (value <= 0.3f)
                {
                    return 5;
                }
                else if (value <= 0.4f)
                {
                    return 6;
                }
                else if (value <= 0.5f)
                {
                    return 7;
                }
                else if (value <= 0.6f)
                {
                    return 8;
                }
                else if (value <= 0.7f)
                {
                    return 9;
                }
                else if (value <= 0.8f)
                {
                    return 10;
                }
                else if (value <= 0.9f)
                {
                    return 11;
                }
                else if (value <= 1.0f)
                {
                    return 12;
                }
                else if (value <= 1.2f)
                {
                    return 13;
                }
                else if (value <= 1.5f)
                {
                    return 14;
                }
                else return 15;
            }
            else return 14;
        }


        private void InitView()
        {
            // Resets the form for the current mode. A null mPlayer gives blank text, today's date,
            // eye index 14 and the minimum slider values. A user's Sex selects index 0 when it
            // equals "男" and index 1 for any other string.
            EyeDistance = 52;
            // Uses a DOTween tween to move the scroll content back to the origin over 0.02
            // seconds, so each opening starts at the top of the form.
            mView.content.DOLocalMove(Vector3.zero, 0.02f);
            // Training count label, showing "0次" in add mode.
            GameObjectTool.GetChildUIScript<Text>(mTxTimes, "Text").text = mPlayer == null ? "0次" : mPlayer.TraiNnum + "次";
            NameInput.text = mPlayer == null ? "" : mPlayer.Name;
            PhoneInput.text = mPlayer == null ? "" : mPlayer.Telphone;
            //txsex	性别	text	是
            SexDropdown.value = (mPlayer == null || mPlayer.Sex == "男") ? 0 : 1;
            //txage	生日	uint	是
            datePicker.DateTime = (mPlayer == null ? DateTime.Now : Tool.GetDateTime(mPlayer.Birthday));


            // Stored eye values are snapped to the nearest option at or above them, so a value
            // that is not in the list is shown as the next higher option.
            NudeRightInput.value = mPlayer == null ? 14 : GetEyeValue(mPlayer.Lrighteye);
            NudeLeftInput.value = mPlayer == null ? 14 : GetEyeValue(mPlayer.Llefteye);
            CVARightInput.value = mPlayer == null ? 14 : GetEyeValue(mPlayer.Jrighteye);
            CVALeftInput.value = mPlayer == null ? 14 : GetEyeValue(mPlayer.Jlefteye); ;

            // Stored DC and DS strings get the same sign and two-decimal formatting as typed
            // input. The C values are shown unchanged.
            LeftDCInput.text = mPlayer == null ? "" : SetRefractiveStatus(mPlayer.Ldc);
            LeftDSInput.text = mPlayer == null ? "" : SetRefractiveStatus(mPlayer.Lds);
            LeftCInput.text = mPlayer == null ? "" : mPlayer.Lquguang;
            RightCInput.text = mPlayer == null ? "" : mPlayer.Rquguang;
            RightDCInput.text = mPlayer == null ? "" : SetRefractiveStatus(mPlayer.Rdc);
            RightDSInput.text = mPlayer == null ? "" : SetRefractiveStatus(mPlayer.Rds);

            // The range labels show the same bounds that the input and slider handlers use.
            GameObjectTool.SetText(TrainTimeSBeginText, 1.ToString());
            GameObjectTool.SetText(TrainTimeSEndText, 30.ToString());
            GameObjectTool.SetText(EyeDistanceSBeginText, 52.ToString());
            GameObjectTool.SetText(EyeDistanceSEndText, 76.ToString());
            GameObjectTool.SetText(JawDistanceSBeginText, 84.ToString());
            GameObjectTool.SetText(JawDistanceSEndText, 123.ToString());

            if (mPlayer == null)
            {
                SyncTrainTime(1);
                SyncEyeDistance(52);
                SyncJawDistance(84);
            }

            else
            {
                // Converts the stored values back into display units. Intervalbreaktime 600
                // becomes 10 minutes, Pupillarydis 8 becomes 60 mm, and Jawdis 10 becomes 89 mm.
                // These are the inverses of the conversions in SendNetReq.
                SyncTrainTime((int)(mPlayer.Intervalbreaktime / 60));
                SyncEyeDistance((int)mPlayer.Pupillarydis + 52);
                SyncJawDistance(mPlayer.Jawdis * 0.5f + 84);
            }
        }

        /// <summary>
        /// 初始化录入数据
        /// </summary>
        private void InitLuRuView()
        {
            // Blanks each exam-entry field. An all-blank section makes CheckLuRuIsWrite false, so
            // no entry request is sent unless the user types something.
            mDSCInput_f.text = "";
            mDCCInput_f.text = "";
            mNSCInput_f.text = "";
            mNCCInput_f.text = "";

            mDACTInput_f.text = "";
            mDUCTInput_f.text = "";
            mNACTInput_f.text = "";
            mNUCTInput_f.text = "";
            mYJPACTInput_f.text = "";
            mYJvonGraefeInput_f.text = "";
            mJJPACTInput_f.text = "";
            mJJvonGraefeInput_f.text = "";
            mACAInput_f.text = "";
            mZ100DInput_f.text = "";
            mF100DInput_f.text = "";
            mBCCInput_f.text = "";
            mNRAInput_f.text = "";
            mPRAInput_f.text = "";
            mAMPODInput_f.text = "";
            mAMPOSInput_f.text = "";
            mAMPOUInput_f.text = "";
            mTJLMDODInput_f.text = "";
            mTJLMDOSInput_f.text = "";
            mTJLMDOUInput_f.text = "";
            mNPCInput_f.text = "";
            m5MBI01Input_f.text = "";
            m5MBI02Input_f.text = "";
            m5MBI03Input_f.text = "";
            m5MBO01Input_f.text = "";
            m5MBO02Input_f.text = "";
            m5MBO03Input_f.text = "";
            m50CMBI01Input_f.text = "";
            m50CMBI02Input_f.text = "";
            m50CMBI03Input_f.text = "";
            m50CMBO01Input_f.text = "";
            m50CMBO02Input_f.text = "";
            m50CMBO03Input_f.text = "";
            mWorth33CMInput_f.text = "";
            mWorth1MInput_f.text = "";
            mWorth2MInput_f.text = "";
            mWorth3MInput_f.text = "";
            mWorth4MInput_f.text = "";
            mWorth5MInput_f.text = "";
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {

        }

        public override void Dispose()
        {
            base.Dispose();
        }

        private string SetRefractiveStatus(string str)
        {
            // Null, empty or whitespace input returns "", so the Substring calls below always have
            // at least one character.
            if (string.IsNullOrWhiteSpace(str))
            {
                return "";
            }

            // Input without a leading sign is treated as positive. "0.5" becomes "+0.50", and text
            // that does not parse becomes "".
            if (str.Substring(0, 1) != "-" && str.Substring(0, 1) != "+")
            {
                float value;
                if (float.TryParse(str, out value))
                {
                    // Rounds to two places and then formats with exactly two decimals, so 2
                    // becomes "2.00" and 1.5 becomes "1.50".
                    string str1 = Math.Round(value, 2).ToString("F2");
                    str = "+" + str1;
                }
                else
                {
                    str = "";
                }

            }
            else if (str.Substring(0, 1) == "-")
            {
                float value;
                if (float.TryParse(str.Substring(1, str.Length - 1), out value))
                {
                    string str1 = Math.Round(value, 2).ToString("F2");
                    str = "-" + str1;
                }
                else
                {
                    str = "";
                }
            }
            else
            {
                // A leading "+" is parsed the same way and kept, so "+2" becomes "+2.00".
                float value;
                if (float.TryParse(str.Substring(1, str.Length - 1), out value))
                {
                    string str1 = Math.Round(value, 2).ToString("F2");
                    str = "+" + str1;
                }
                else
                {
                    str = "";
                }
            }

            return str;
        }

        /// <summary>
        /// Copies the value into the input box, the handle label with a "min" suffix and the
        /// slider. The slider position is (num - 1) / 29, so 16 gives about 0.517.
        /// </summary>
        void SyncTrainTime(int num)
        {
            TrainTime = num > 30 ? 30 : num;
            TrainTime = num < 1 ? 1 : num;
            TrainTimeInput.text = num.ToString();
            TrainTimeSText.text = num + "min";
            TrainTimeSlider.value = (num - 1) / (30.0f - 1.0f);
        }

        /// <summary>
        /// Writes the value with an "mm" suffix into both the row label and the handle label. The
        /// slider position is (num - 52) / 24, so 64 gives 0.5.
        /// </summary>
        void SyncEyeDistance(int num)
        {
            EyeDistance = num > 76 ? 76 : num;
            EyeDistance = num < 52 ? 52 : num;
            EyeDistanceInput.text = num.ToString();
            EyeDistanceText.text = EyeDistanceSText.text = num + "mm";
            EyeDistanceSlider.value = (num - 52) / (76.0f - 52.0f);
        }

        /// <summary>
        /// Writes the value with default float formatting, so 90 shows as "90" and 90.5 as "90.5".
        /// The slider position is (num - 84) / 39, so 103.5 gives 0.5.
        /// </summary>
        void SyncJawDistance(float num)
        {

            JawDistance = num > 123 ? 123 : num;
            JawDistance = num < 84 ? 84 : num;
            JawDistanceInput.text = num.ToString();
            JawDistanceText.text = JawDistanceSText.text = num + "mm";
            JawDistanceSlider.value = (num - 84) / (123.0f - 84.0f);
        }

        /// <summary>
        /// typ 1 creates a new user from the form. Any other value updates mPlayer, so that path
        /// must run only in edit mode. Validation failures open a tip and return before any request
        /// is built.
        /// </summary>
        void SendNetReq(int typ)
        {
            string name = NameInput.text;
            string tel = PhoneInput.text;

            // An empty name stops the request with a tip.
            if (name == "" || name == string.Empty)
            {
                TipPanelParam data = TipPanelParam.Get().Init("提示", "姓名不能为空！！", "确认", () => { });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", data);
                return;
            }
            // The phone number must be non-empty and must pass Tool.CheckPhoneIsAble. Otherwise a
            // tip opens and nothing is sent.
            if (tel == "" || name == string.Empty || !Tool.CheckPhoneIsAble(tel))
            {
                TipPanelParam data = TipPanelParam.Get().Init("提示", "请输入正确的电话号码", "确认", () => { });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", data);
                return;
            }

            string sex = "";
            // The sex value is whatever text the dropdown label shows, so its option strings are
            // what the server receives.
            if (SexText.text != "")
            {
                sex = SexText.text;


            }
            DateTime dateTime = datePicker.DateTime;
            Debug.Log("生日111=============================>" + dateTime.Year);
            // Dates before 1970 are moved forward to the same month and day in 1970, so 1965-03-02
            // becomes 1970-03-02, before the date is turned into a UInt32 second count. .NET's
            // AddYears moves 29 February to 28 February when the target year is not a leap year.
            if (dateTime.Year < 1970)
            {
                dateTime = dateTime.AddYears(1970 - dateTime.Year);
            }
            Debug.Log("生日222=============================>" + dateTime.Year);
            UInt32 seconds = Tool.GetSecondByDateTime(dateTime);

            // The eye values are sent as the caption text of the selected option, such as "1.5".
            // InitView reads that text back through GetEyeValue.
            string txrighteyenorm = NudeRightInput.captionText.text;
            string txlefteyenorm = NudeLeftInput.captionText.text;
            string txrighteyec = CVARightInput.captionText.text;
            string txlefteyec = CVALeftInput.captionText.text;
            string ldc = LeftDCInput.text;
            string lds = LeftDSInput.text;
            string lLquguang = LeftCInput.text;
            string rLquguang = RightCInput.text;
            string rdc = RightDCInput.text;
            string rds = RightDSInput.text;

            // Converts the settings into the stored units: jaw 89 gives (89 - 84) / 0.5 = 10, eye
            // 60 gives 8, and training time 10 gives 600 seconds.
            UInt32 jaw = (UInt32)((JawDistance - 84) / 0.5f);
            UInt32 ginseng = (UInt32)(EyeDistance - 52);
            UInt32 trainT = (UInt32)(TrainTime * 60);

            //标记是否录入了数据

            bool mIsWriteLuRu = false;
            //判断录入信息里面是否填写了值
            if (UserManager.HasSelfLuRu == 1 && !mIsAddUserParamView && mSelfLuRuToggle_f.isOn)
            {
                // The entry request goes out only when the section is offered, the toggle is on,
                // and at least one entry field is not blank.
                if (CheckLuRuIsWrite())
                {
                    mIsWriteLuRu = true;
                }
            }

            // Create mode sends the new-user request without comparing against anything, and the
            // entry request cannot follow because mIsWriteLuRu needs edit mode.
            if (typ == 1)
            {
                new REQ_cmd_newpeople_req(tel, name, sex, seconds, txrighteyenorm, txlefteyenorm, txrighteyec, txlefteyec, ldc,
                    lds,
                    lLquguang, rLquguang, rdc, rds, jaw, ginseng, trainT).Send();
            }
            else
            {
                // Each form value is compared as text or number with what mPlayer holds. A stored
                // Ldc of "-0.5" is shown as "-0.50" and so counts as changed even if untouched.
                // Choosing index 1 in either state dropdown forces the update even when nothing
                // else differs.
                if (tel != mPlayer.Telphone || name != mPlayer.Name || sex != mPlayer.Sex || seconds != mPlayer.Birthday || txrighteyenorm != mPlayer.Lrighteye ||
                    txlefteyenorm != mPlayer.Llefteye
                    || txrighteyec != mPlayer.Jrighteye || txlefteyec != mPlayer.Jlefteye
                    || ldc != mPlayer.Ldc
                    || lds != mPlayer.Lds || lLquguang != mPlayer.Lquguang || rLquguang != mPlayer.Rquguang ||
                    rdc != mPlayer.Rdc || rds != mPlayer.Rds
                    || jaw != mPlayer.Jawdis || ginseng != mPlayer.Pupillarydis || trainT != mPlayer.Intervalbreaktime || CheckStateDp.value == 1
                    || TrainStateDp.value == 1)
                {
                    // When the user has a device Mac and the jaw or eye offset changed, the new
                    // offsets are sent to that device as ushort values before the update request.
                    if (mPlayer.Mac != "")
                    {
                        if (jaw != mPlayer.Jawdis || ginseng != mPlayer.Pupillarydis)
                        {
                            new REQ_cmd_req_bt_up_param(mPlayer.Mac, (ushort)ginseng, (ushort)jaw).Send();
                        }
                    }
                    //是否退出检查状态
                    uint ChangeCheckState = CheckStateDp.value == 1 ? 0 : mPlayer.SvrCheckState;
                    // Index 1 in a state dropdown sends state 0. Otherwise the server's current
                    // state is sent back unchanged.
                    uint ChangeTrainState = TrainStateDp.value == 1 ? 0 : mPlayer.SvrTrainState;
                    if (CheckStateDp.value == 1)
                    {
                        // A check-end request is sent only when mPlayer.ToWorking is 2. In every
                        // case the chosen check state still travels in the update request.
                        if (mPlayer.ToWorking == 2) new REQ_cmd_peoplecheckend_req(mPlayer.Pid).Send();
                    }
                    if (TrainStateDp.value == 1 && "" != mPlayer.Mac)
                    {
                        // With TrainState 0 and a connected-device record for the Mac, the link is
                        // undone locally: the record's pid is set to 0 and mPlayer's Mac is
                        // cleared, with no request. Any other training state sends an end-training
                        // request for the Pid and Mac.
                        if (mPlayer.TrainState == 0)
                        {
                            var data = TSingleton<BluetoothDataManager>.Instance.GetBluetoothConnectedData(mPlayer.Mac);
                            if (data != null)
                            {
                                TSingleton<BluetoothDataManager>.Instance.UpdateConnectedDeviceDataPid(mPlayer.Mac, 0);
                                mPlayer.SetMac("");
                                data.SetPid(0);
                            }
                        }
                        else
                        {
                            new REQ_cmd_peopleendtrain_req(mPlayer.Pid, mPlayer.Mac, 1).Send();
                        }
                    }
                    //人员信息存在修改，先修改人数信息
                    new REQ_cmd_peopleupdate_req(mPlayer.Pid, tel, name, sex, seconds, txrighteyenorm,
                        txlefteyenorm,
                        txrighteyec, txlefteyec, ldc,
                        lds,
                        lLquguang, rLquguang, rdc, rds, jaw, ginseng, trainT,
                        ChangeCheckState, ChangeTrainState).Send();
                }
                else
                {
                    // When nothing in the form differs, a tip opens and the method stops, unless
                    // entry data was typed. In that case only the entry request below is sent.
                    if (!mIsWriteLuRu)
                    {
                        TipPanelParam data = TipPanelParam.Get().Init("提示", "信息未修改，请修改信息后再提交！！", "确认", () => { });
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", data);
                        return;
                    }
                }
            }
            // Reached only in edit mode, so mPlayer.Pid is available. The arguments give one flag
            // per group, 1 if any field in that group is not blank, followed by the same groups
            // joined as ";"-separated strings in the same order.
            if (mIsWriteLuRu)
            {
                #region 录入数据
                new REQ_cmd_manualentry_req(mPlayer.Pid, //人员pid
                   CheckIsWrite(mDSCInput_f, mDCCInput_f, mNSCInput_f, mNCCInput_f), //近视验光 1 表示接受，0表示没有

                CheckIsWrite(mDACTInput_f, mDUCTInput_f, mNACTInput_f, mNUCTInput_f), //遮挡双眼功能
                CheckIsWrite(mYJPACTInput_f, mYJvonGraefeInput_f), //远近视功能检查
                CheckIsWrite(mJJPACTInput_f, mJJvonGraefeInput_f), //远近视功能检查
                CheckIsWrite(mACAInput_f, mZ100DInput_f, mF100DInput_f), //调节功能检查
                CheckIsWrite(mBCCInput_f), //BCC
                CheckIsWrite(mNRAInput_f, mPRAInput_f), //正负相对调节
                CheckIsWrite(mAMPODInput_f, mAMPOSInput_f, mAMPOUInput_f), //调节幅度
                CheckIsWrite(mTJLMDODInput_f, mTJLMDOSInput_f, mTJLMDOUInput_f),
                CheckIsWrite(mNPCInput_f), //NPC检查结果
               CheckIsWrite(m5MBI01Input_f, m5MBI02Input_f, m5MBI03Input_f, m5MBO01Input_f, m5MBO02Input_f, m5MBO03Input_f), //远距融像范围
              CheckIsWrite(m50CMBI01Input_f, m50CMBI02Input_f, m50CMBI03Input_f, m50CMBO01Input_f, m50CMBO02Input_f,
                  m50CMBO03Input_f
                    ), //近距融像范围
              CheckIsWrite(mWorth33CMInput_f, mWorth1MInput_f, mWorth2MInput_f,
                    mWorth3MInput_f, mWorth4MInput_f, mWorth5MInput_f
                    ), //Worth 四点法

                //近视验光数据
               GetWriteLuRu(mDSCInput_f, mDCCInput_f, mNSCInput_f, mNCCInput_f),
                /// <summary>
                ///遮挡双眼视功能
                /// </summary>
               GetWriteLuRu(mDACTInput_f, mDUCTInput_f, mNACTInput_f, mNUCTInput_f),
                /// <summary>
                /// 远近视功能
                /// </summary>
                GetWriteLuRu(mYJPACTInput_f, mYJvonGraefeInput_f),
                GetWriteLuRu(mJJPACTInput_f, mJJvonGraefeInput_f),
                /// <summary>
                /// 调节功能
                /// </summary>
                GetWriteLuRu(mACAInput_f, mZ100DInput_f, mF100DInput_f),

                /// <summary>
                /// BCC
                /// </summary>
                GetWriteLuRu(mBCCInput_f),

                /// <summary>
                /// 正负相对调节
                /// </summary>
                GetWriteLuRu(mNRAInput_f, mPRAInput_f),

                /// <summary>
                /// 调节幅度
                /// </summary>
                GetWriteLuRu(mAMPODInput_f, mAMPOSInput_f, mAMPOUInput_f),

                /// <summary>
                /// 调节灵敏度
                /// </summary>
                GetWriteLuRu(mTJLMDODInput_f, mTJLMDOSInput_f, mTJLMDOUInput_f),

                /// <summary>
                /// NPC
                /// </summary>
                GetWriteLuRu(mNPCInput_f),

                /// <summary>
                /// 远距融像范围
                /// </summary>
                GetWriteLuRu(m5MBI01Input_f, m5MBI02Input_f, m5MBI03Input_f, m5MBO01Input_f, m5MBO02Input_f, m5MBO03Input_f),
                /// <summary>
                /// 近距融像范围
                /// </summary>
                GetWriteLuRu(m50CMBI01Input_f, m50CMBI02Input_f, m50CMBI03Input_f, m50CMBO01Input_f, m50CMBO02Input_f, m50CMBO03Input_f),

                /// <summary>
                /// Worth 四点法
                /// </summary>
                GetWriteLuRu(mWorth33CMInput_f, mWorth1MInput_f, mWorth2MInput_f, mWorth3MInput_f, mWorth4MInput_f, mWorth5MInput_f)

                ).Send();
                #endregion
            }
        }

        bool CheckInputWrite(InputField i, string defaultText = "")
        {
            // Spaces and line breaks are removed before testing. " \n" counts as empty, while a
            // lone "Δ" counts as written.
            var str = i.text.Replace(" ", "").Replace("\n", "").Replace("\r", "");

            // Text equal to defaultText counts as not written. Every caller shown passes "", so
            // only blank text is treated as empty.
            if (str == defaultText) return false;

            if (string.IsNullOrWhiteSpace(str)) return false;

            return true;
        }

        /// <summary>
        /// 检查输入框里面有没有内容，如果有内容则返回1 否则 返回0
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        uint CheckIsWrite(params InputField[] args)
        {
            // Stops at the first field that has content. An empty argument list returns 0.
            for (int i = 0; i < args.Length; i++)
            {
                if (CheckInputWrite(args[i], ""))
                    return 1;
            }

            return 0;
        }

        /// <summary>
        ///得到录入的数据
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        string GetWriteLuRu(params InputField[] args)
        {

            // Every field adds its stripped text followed by ";", blank fields included, so each
            // value keeps a fixed position. For example, "3Δ", "" and "1" give "3Δ;;1;".
            var builder = new StringBuilder();
            for (int i = 0, length = args.Length; i < length; i++)
            {
                builder.Append(args[i].text.Replace(" ", "").Replace("\n", "").Replace("\r", ""));
                builder.Append(";");
            }

            return builder.ToString();
        }

        bool CheckLuRuIsWrite()
        {
            // Returns true if any exam-entry field has content, so a single typed value is enough
            // to trigger the entry request.
            if (CheckIsWrite(mDSCInput_f, mDCCInput_f, mNSCInput_f, mNCCInput_f, //近视验光数
    mDACTInput_f, mDUCTInput_f, mNACTInput_f, mNUCTInput_f, mYJPACTInput_f, mYJvonGraefeInput_f, mJJPACTInput_f, mJJvonGraefeInput_f, mACAInput_f, mZ100DInput_f, mF100DInput_f, mBCCInput_f, mNRAInput_f, mPRAInput_f, mAMPODInput_f, mAMPOSInput_f, mAMPOUInput_f, mTJLMDODInput_f, mTJLMDOSInput_f, mTJLMDOUInput_f, mNPCInput_f, m5MBI01Input_f,
    m5MBI02Input_f, m5MBI03Input_f, m5MBO01Input_f, m5MBO02Input_f, m5MBO03Input_f, m50CMBI01Input_f, m50CMBI02Input_f, m50CMBI03Input_f, m50CMBO01Input_f, m50CMBO02Input_f, m50CMBO03Input_f, mWorth33CMInput_f, mWorth1MInput_f, mWorth2MInput_f, mWorth3MInput_f, mWorth4MInput_f, mWorth5MInput_f) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Hides this panel without sending anything, and the form is discarded.
            UIPanelManager.HidePanel(this, true);
        }
        void OnConfirmBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            SendNetReq(1);
        }

        void OnSureBtClick()
        {
            SourceManager.Instance.PlayButtonAudio();
            SendNetReq(2);
        }

        void OnDelBtClick()
        {
            SourceManager.Instance.PlayButtonAudio();

            // Deletion is refused while the user is training or still linked to a device Mac. The
            // user must end the training first.
            if (mPlayer.IsTraining() || !string.IsNullOrEmpty(mPlayer.Mac))
            {
                TipPanelParam data = TipPanelParam.Get().Init("警告", "该用户正在训练中，请终止训练后再删除！！", "确认", () => { });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", data);
                return;
            }
            // The delete request is sent only from the confirm callback. Cancelling does nothing.
            TipPanelParam temp = TipPanelParam.Get().Init("提示", "确认删除用户吗?", "确认", "取消", () =>
            {
                new REQ_cmd_peopledel_req(mPlayer.Pid).Send();
            }, () => { });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", temp);

        }
        private void OnsearchingBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Search is offered only in add mode. It checks the phone number alone, so the name
            // may be empty.
            string phoneNum = PhoneInput.text;
            string name = NameInput.text;
            if (!Tool.CheckPhoneIsAble(phoneNum))
            {
                TipPanelParam data = TipPanelParam.Get().Init("提示", "请输入正确的手机号码", "确认", () => { });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", data);
                return;
            }
            new REQ_cmd_peoplesome_req(phoneNum, name).Send();
        }

        //  内部方法 处理特殊值
        internal static void ClearIfNegative(string c, InputField input)
        {

            // Only a number that parses and is below zero is cleared with a tip. Non-numeric text
            // and "-0", which parses as 0, are kept. "Δ" is not stripped here because these fields
            // never receive it.
            decimal value;
            if (decimal.TryParse(c, out value) && value < 0)
            {
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("提示", "请输入大于等于零的参数", "确认", () => { }));
                input.text = "";
            }
        }

        /// <summary>
        /// Blank input gives ""; anything else gets "Δ" appended unless it already ends with it.
        /// </summary>
        internal static string AppendPrismUnit(string c)
        {
            // Whitespace-only input returns "". Input that already ends in "Δ", such as "-2Δ", is
            // returned unchanged, so running it again does not add a second suffix.
            if (string.IsNullOrWhiteSpace(c)) return "";
            else
                return c.EndsWith("Δ") ? c : c + "Δ";
        }
    }
}
