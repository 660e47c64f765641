/*
 * Runs the fusion-check screen: a red and a blue image slide apart or together, a fusion angle is
 * worked out from the red image's offset, and the user marks the blur, break and recovery points.
 * Buttons and dropdowns do not change the view directly. They send state-change or move requests
 * tagged with the connected device's Mac, and the view updates when the replies arrive in
 * OnBlendConfirm, OnMoveSelfProcess and OnBResponseTrainingParam, or when SysGameInfo delivers the
 * B side's data. Two shared values drive everything: mState is this side's requested step and
 * mCurState is the B side's step, with 0 to 2 for the first phase and 3 to 5 for the second. In
 * automatic mode OnUpdate moves the images every frame, and in manual mode the left button or a
 * speech result sends one step at a time.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 调节界面
    /// </summary>
    public class BlendCheckView : TrainningTypeBaseView
    {
        #region UIDefine  
        private Button spreadBt;    // 放大提示
        private Text mRongHeAngleText;          // 融合角
        private Text mFenKaiMoHuText;           // 分开模糊
        private Text mFenKaiFenLieText;         // 分开分裂
        private Text mFenKaiHuiFuText;          // 分开恢复
        private Text mFuCouMoHuText;            // 辐辏模糊
        private Text mFuCouFenLieText;          // 辐辏分裂
        private Text mFuCouHuiFuText;           // 辐辏恢复
        private Image mBlue;                    // 蓝
        private Image mRed;                     // 红
        private Button mBeginButton;            // 开始按钮
        private Text mBeginTextButton;          // 开始按钮的文本 开始/暂停
        private Button mSignButton;             // 标记按钮
        private Text mSignTx;                   // 标记按钮文本
        private Button mResetButton;            // 请求重置的按钮
        private Button mLeftButton;             // 左按钮 用于手动状态下与B端左操作保持一致
        private Button mPackUpButton;           // 收起操作区按钮
        private Text mPackUpText;               // 收起操作区文本 展开/收起
        private Transform mPackUpImageTrans;    // 收起操作区图标 展开/收起
        private GameObject mDownRight;          // 用于收起的节点
        private Dropdown mModeSelectionDropdown;// 状态选择
        private Dropdown mPictureDropdown;      // 图片选择
        private GameObject mJSLMD;              // 集散棱镜度节点，用于控制显隐
        private Slider mJSLMDSlider;            // 集散棱镜度Slider
        private Text mJSLMDText;                // 集散棱镜度Text
        private Text mLeftTipText;              // 左下角提示文本
        #endregion
        #region Variable
        /// <summary>
        /// Step size in local x units for each manual move request. It is also the divisor in the
        /// fusion-angle formula, so one step of the red image adds 0.66 × 1.75 = 1.155Δ to the
        /// display.
        /// </summary>
        private const float UNIT_PIXEL = 12f;           // 每次按钮移动像素
        private const float MAX_PIXEL = -41.55844f;     // 最远的图标距离
        private SubGameSysBlendCheckData mSysData;      // b端传来的数据
        private bool mIsPackUp = true;                  // 是否收起操作区，默认收起
        /// <summary>
        /// This side's last requested step, set by ChangeState and overwritten by OnBlendConfirm. 0
        /// and 3 reset the check, 1 begins a phase and 2 marks a point.
        /// </summary>
        private ushort mState;          // 表示自己这端的状态
        /// <summary>
        /// The B side's step, taken from SysGameInfo and OnBlendConfirm. Values 0/3, 1/4 and 2/5
        /// select the blur, break and recovery sign labels, and OnUpdate and OnLeft choose the move
        /// direction from it.
        /// </summary>
        private uint mCurState;         // 表示b端的状态
        /// <summary>
        /// Changed only through IsPause, which keeps the begin button's text in step with this
        /// flag.
        /// </summary>
        private bool mPause = true;     // 是否处于暂停状态

        /// <summary>
        /// Both images snap back to mRedPos and mBluePos when they pass the movement limit, when a
        /// reverse movement ends, and when the first phase's last mark is confirmed.
        /// UpdateRongHeAngleText measures from mRedPos.x.
        /// </summary>
        private Vector2 mRedPos;        // 两个图片最开始的x坐标
        private Vector2 mBluePos;       // 两个图片最开始的x坐标
        private float fenKangel;        // 模糊角
        private float fenKangelFenLie;  // 分裂角
        private float fenKangelHuiFu;   // 恢复角
        private float fuCangel;         // 模糊腹
        private float fuCangelFenLie;   // 分裂腹
        private float fuCangelHuiFu;    // 恢复腹
        /// <summary>
        /// Multiplier on the per-frame movement speed. The slider stores it divided by 3, and
        /// ChangeState multiplies it back by 3 before sending it.
        /// </summary>
        private float mSensitivity;     // 默认敏感度

        // B工具移动操作相关
        private uint mChoiseModel;                          // B工具选择检查项，使用bit位表示(1位模糊 2位分裂 3位恢复)
        private int mModeSelectionDropdownIndex;            // 记录index
        private int mPictureDropdownIndex;                  // 记录index
        /// <summary>
        /// The move tweens started by OnMoveSelfProcess. They are kept so that a newer move message
        /// can kill a tween that is still running before it starts its own.
        /// </summary>
        private TweenerCore<Vector3, Vector3, VectorOptions> mBlueTweenerCore;  // 缓动对象 for mBlue
        private TweenerCore<Vector3, Vector3, VectorOptions> mRedTweenerCore;   // 缓动对象 for mRed
        /// <summary>
        /// Seconds the images keep moving apart in state 2 before they reverse toward the start.
        /// fcCd plays the same role in state 5. Both start at 5 and are reset to 5 by a reset
        /// confirmation.
        /// </summary>
        private float fkCd;  // 融合角显示为-时的CD
        private float fcCd;  // 腹融合角显示为-时的CD
        /// <summary>
        /// Set when the first phase's final mark is confirmed. While it is true, OnUpdate counts
        /// restCd down and then shows the begin button again.
        /// </summary>
        private bool startJihe; // 集合恢复动画展示完成，开始计时
        /// <summary>
        /// Countdown in seconds, 10 by default, that holds back the begin button after the first
        /// phase ends.
        /// </summary>
        private float restCd; // 恢复所需时间
        /// <summary>
        /// Passed as the extra argument of ChangeState on the next begin press. It is 0 until the
        /// restCd countdown finishes and 2 after that, so the B side can tell a second-phase start
        /// from the first start.
        /// </summary>
        private int A_BStartJihe; // 再次点击开始按钮，开始集合检查时是否通知从端一次
        #endregion

        /// <summary>
        /// Only records the prefab path. All widget lookups wait for Init, where the panel root
        /// exists.
        /// </summary>
        public BlendCheckView()
        {
            SetPanelPrefabPath("UI/M_Prefabs/CheckBlendItem");
        }

        #region override
        /// <summary>
        /// Looks up every widget by its path under Root, then puts the screen in its idle look.
        /// That means the left button is hidden, all readouts are blank, automatic mode and the
        /// normal picture are selected, sensitivity is 0.8 and the timers are at their defaults.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // These paths must match the CheckBlendItem prefab hierarchy. A renamed child leaves
            // its field null, and the first use of that field will then fail.
            spreadBt = GameObjectTool.GetChildUIScript<Button>(Root, "spreadBt");
            mRongHeAngleText = GameObjectTool.GetChildUIScript<Text>(Root, "RongHeTitalText/RongHeValueText");
            mFenKaiMoHuText = GameObjectTool.GetChildUIScript<Text>(Root, "SignTitalText/mohu");
            mFenKaiFenLieText = GameObjectTool.GetChildUIScript<Text>(Root, "SignTitalText/fenlie");
            mFenKaiHuiFuText = GameObjectTool.GetChildUIScript<Text>(Root, "SignTitalText/huifu");
            mFuCouMoHuText = GameObjectTool.GetChildUIScript<Text>(Root, "SignTitalText1/mohu");
            mFuCouFenLieText = GameObjectTool.GetChildUIScript<Text>(Root, "SignTitalText1/fenlie");
            mFuCouHuiFuText = GameObjectTool.GetChildUIScript<Text>(Root, "SignTitalText1/huifu");
            mBlue = GameObjectTool.GetChildUIScript<Image>(Root, "Center/Blue");
            mRed = GameObjectTool.GetChildUIScript<Image>(Root, "Center/Red");
            mBeginButton = GameObjectTool.GetChildUIScript<Button>(Root, "Down/BeginButton");
            mBeginTextButton = GameObjectTool.GetChildUIScript<Text>(Root, "Down/BeginButton/Text");
            mSignButton = GameObjectTool.GetChildUIScript<Button>(Root, "Down/SignButton");
            mSignTx = GameObjectTool.GetChildUIScript<Text>(Root, "Down/SignButton/Text");
            mResetButton = GameObjectTool.GetChildUIScript<Button>(Root, "Down/ResetButton");
            mLeftButton = GameObjectTool.GetChildUIScript<Button>(Root, "Down/LeftButton");
            mPackUpButton = GameObjectTool.GetChildUIScript<Button>(Root, "Down/PackUpButton");
            mPackUpImageTrans = GameObjectTool.FindChildTran(Root, "Down/PackUpButton/Image");
            mPackUpText = GameObjectTool.GetChildUIScript<Text>(Root, "Down/PackUpButton/Text");
            mDownRight = GameObjectTool.FindChildObj(Root, "Down/DownRight");
            mModeSelectionDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "Down/DownRight/ModeSelection/Dropdown");
            mPictureDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "Down/DownRight/PictureType/Dropdown");
            mJSLMD = GameObjectTool.FindChildObj(Root, "Down/DownRight/JSLMD");
            mJSLMDSlider = GameObjectTool.GetChildUIScript<Slider>(Root, "Down/DownRight/JSLMD/Slider");
            mJSLMDText = GameObjectTool.GetChildUIScript<Text>(Root, "Down/DownRight/JSLMD/Slider/Text");
            mLeftTipText = GameObjectTool.GetChildUIScript<Text>(Root, "Down/LeftTipText");

            // The left button is only for manual mode and is shown later by OnBlendConfirm's begin
            // case.
            GameObjectTool.SetActiveSelf(mLeftButton.gameObject, false);
            InitText();
            mModeSelectionDropdown.ClearOptions();
            // Index 0 is automatic and index 1 is manual. OnUpdate, SysSpeechRecognize and
            // OnBlendConfirm all test these index values, so the order of options matters.
            mModeSelectionDropdown.AddOptions(new System.Collections.Generic.List<string>(2) { "自动", "手动" });
            mModeSelectionDropdown.value = 0;
            mPictureDropdown.ClearOptions();
            // Index 0 loads the cat sprites and index 1 loads the C sprites in
            // OnPictureSelectionChanged. Only these two options exist even though the list
            // capacity is 3.
            mPictureDropdown.AddOptions(new System.Collections.Generic.List<string>(3) { "普通", "C视标" });
            mPictureDropdown.value = 0;
            mSensitivity = 0.8f;
            // The slider holds sensitivity divided by 3, so 0.8 becomes about 0.267. The text next
            // to it shows the value times 3.
            mJSLMDSlider.value = mSensitivity / 3f;
            // The minimum of 1/30 keeps the sensitivity at 0.1 or above. OnLeft divides by the
            // sensitivity to get a move duration, so it must not reach zero.
            mJSLMDSlider.minValue = 1 / 3f / 10f; // 步长值为0.1 / 3
            GameObjectTool.SetText(mJSLMDText, "0.8");
            // These are the defaults that OnBlendConfirm's reset case restores: 5 seconds of
            // outward movement per phase end and a 10-second wait before the second phase.
            fkCd = 5;
            fcCd = 5;
            restCd = 10;
            startJihe = false;
            A_BStartJihe = 0;
        }

        /// <summary>
        /// Connects the UI controls and subscribes to three network replies and one game event. The
        /// network and event subscriptions are undone in RemoveEvent, which OnHide calls.
        /// </summary>
        public override void InitEvent()
        {
            base.InitEvent();

            spreadBt.onClick.AddListener(OnSpread);
            mBeginButton.onClick.AddListener(OnBegin);
            mSignButton.onClick.AddListener(OnSign);
            mResetButton.onClick.AddListener(OnReset);
            mLeftButton.onClick.AddListener(OnLeft);
            mPackUpButton.onClick.AddListener(OnPackUp);
            mModeSelectionDropdown.onValueChanged.AddListener(OnModeSelectionChanged);
            mPictureDropdown.onValueChanged.AddListener(OnPictureSelectionChanged);
            mJSLMDSlider.onValueChanged.AddListener(OnJSLMDChanged);
            // Each of these handlers drops messages whose Mac does not match the connected device,
            // so replies for other devices do not change this screen.
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_resp_bt_blend_confirm, OnBlendConfirm);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_resp_bt_response_training_param, OnBResponseTrainingParam);
            E_GameEvent.sNotifier.Regist(E_GameEvent.EVENT_SYS_BLEND_CURRENT_PARAMS, OnInitParam);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_resp_bt_blend_move_self_process, OnMoveSelfProcess);
		}

        /// <summary>
        /// Removes the same four subscriptions that InitEvent added. The UI listeners on the
        /// buttons, dropdowns and slider are not removed here.
        /// </summary>
        public override void RemoveEvent()
        {
            base.RemoveEvent();
            Logger.Log("BlendCheckView RemoveEvent");
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_resp_bt_blend_confirm, OnBlendConfirm);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_resp_bt_response_training_param, OnBResponseTrainingParam);
            E_GameEvent.sNotifier.Remove(E_GameEvent.EVENT_SYS_BLEND_CURRENT_PARAMS, OnInitParam);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_resp_bt_blend_move_self_process, OnMoveSelfProcess);
        }

        /// <summary>
        /// 初始化文本框
        /// </summary>
        void InitText()
        {
            GameObjectTool.SetText(mRongHeAngleText, "0Δ");
            GameObjectTool.SetText(mFenKaiMoHuText, "--");
            GameObjectTool.SetText(mFenKaiFenLieText, "--");
            GameObjectTool.SetText(mFenKaiHuiFuText, "--");
            GameObjectTool.SetText(mFuCouMoHuText, "--");
            GameObjectTool.SetText(mFuCouFenLieText, "--");
            GameObjectTool.SetText(mFuCouHuiFuText, "--");
        }

        /// <summary>
        /// Images stay hidden until SysGameInfo shows them. If the manager has cached init
        /// parameters for this device, they are applied through InitParam. Otherwise the screen
        /// falls back to the same idle layout that a reset confirmation uses, except that the
        /// timers and image positions are not touched.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            GameObjectTool.SetActiveSelf(mBlue.gameObject, false);
            GameObjectTool.SetActiveSelf(mRed.gameObject, false);
            Logger.Log("OnShow");
            Model_cmd_resp_bt_sys_blend_init_param model = SQSingleton<SubGameCheckDataManager>.Instance.GetCurBlendInitParam(ConnectedDeviceData.Mac);
            if (model != null)
            {
                Logger.Log("OnShow had mode");
                InitParam(model);
            }
            else
            {
                Logger.Log("OnShow no GetCurBlendInitParam ConnectedDeviceData.Mac:" + ConnectedDeviceData.Mac);
                IsPause = true;
                mCurState = 0;
                fenKangel = 0;
                fenKangelFenLie = 0;
                fenKangelHuiFu = 0;
                fuCangel = 0;
                fuCangelFenLie = 0;
                fuCangelHuiFu = 0;
                InitText();
                GameObjectTool.SetActiveSelf(mSignButton.gameObject, false);
                GameObjectTool.SetActiveSelf(mBeginButton.gameObject, true);
                IsPackUp = true;
                GameObjectTool.SetActiveSelf(mPackUpButton.gameObject, true);
                GameObjectTool.SetActiveSelf(mLeftButton.gameObject, false);
                GameObjectTool.SetActiveSelf(mBlue.gameObject, false);
                GameObjectTool.SetActiveSelf(mRed.gameObject, false);
            }
        }

        /// <summary>
        /// Unsubscribes on hide, so messages that arrive while the panel is hidden are not handled
        /// by it.
        /// </summary>
        public override void OnHide()
        {
            base.OnHide();
            RemoveEvent();
        }

        /// <summary>
        /// 更新融合角文本显示
        /// </summary>
        private void UpdateRongHeAngleText()
        {
            // States above 5 leave the last displayed angle unchanged.
            if (mCurState <= 5)
            {
                // The angle is the red image's offset from its start in steps, times 0.66 × 1.75.
                // For example, an offset of +24 gives 24 / 12 = 2 steps, then 2 × 1.155 = 2.31,
                // shown as "2.31Δ".
                GameObjectTool.SetText(mRongHeAngleText, ((mRed.transform.localPosition.x - mRedPos.x) / UNIT_PIXEL * 0.66f * 1.75f).ToString("f2") + "Δ");
            }
        }

        /// <summary>
        /// Runs every frame. It refreshes the angle text in manual mode, runs the wait before the
        /// second phase, and in automatic mode, while not paused, moves the images according to
        /// mCurState.
        /// </summary>
        public override void OnUpdate(float delTime)
        {
            base.OnUpdate(delTime);
            // While the device is paused nothing advances, including the restCd countdown.
            if (ConnectedDeviceData.State == BLUETOOTH_DEVICE_STATE.GAME_PAUSE)
                return;

            // In manual mode the images are moved by tweens while IsPause stays true, so the angle
            // is refreshed here before the pause check can return.
            if (mModeSelectionDropdownIndex == 1)
            {
                UpdateRongHeAngleText();
            }
            // restCd only counts while startJihe is set. When it drops below zero, the begin
            // button comes back and A_BStartJihe becomes 2 for the next OnBegin.
            if (startJihe)  // 为了保证悬浮恢复动画都能看到
            {
                restCd -= Time.deltaTime;
                if (restCd < 0)
                {
                    mBeginButton.gameObject.SetActive(true);
                    startJihe = false;
                    A_BStartJihe = 2;

                }
            }
            // In automatic mode, OnBlendConfirm clears the pause on a begin confirmation, and the
            // code below then moves each image by 11.612904 × mSensitivity units per second. At
            // sensitivity 0.8 and a 0.02 s frame, that is about 0.186 units per frame.
            if (IsPause)
                return;
            UpdateRongHeAngleText();
            // States 0 and 1 move red toward negative x and blue toward positive x. If either
            // image reaches -498.7013 or below, both snap back to their start positions and the
            // sweep repeats.
            if (mCurState < 2)
            {
                // 散开起初状态
                mRed.transform.localPosition -= new Vector3(11.612904f * mSensitivity * Time.deltaTime, 0, 0);
                mBlue.transform.localPosition += new Vector3(11.612904f * mSensitivity * Time.deltaTime, 0, 0);
                if (mRed.transform.localPosition.x <= -498.7013f || mBlue.transform.localPosition.x <= -498.7013f)
                {
                    mRed.transform.localPosition = mRedPos;
                    mBlue.transform.localPosition = mBluePos;
                }
            }
            else if (mCurState == 2)
            {
                // 集合结束状态
                fkCd -= Time.deltaTime;
                // State 2 first keeps moving apart until fkCd runs out or the limit is hit.
                // Hitting the limit sets fkCd to 0, which makes the next frame's subtraction
                // negative and starts the reverse. The reverse then moves the images back until
                // either one passes its start position, where both are snapped to the start.
                if (fkCd < 0)
                {
                    mBlue.transform.localPosition -= new Vector3(11.612904f * mSensitivity * Time.deltaTime, 0, 0);
                    mRed.transform.localPosition += new Vector3(11.612904f * mSensitivity * Time.deltaTime, 0, 0);
                    if (mBlue.transform.localPosition.x <= mBluePos.x || mRed.transform.localPosition.x >= mRedPos.x)
                    {
                        mRed.transform.localPosition = mRedPos;
                        mBlue.transform.localPosition = mBluePos;
                    }
                }
                else
                {
                    mRed.transform.localPosition -= new Vector3(11.612904f * mSensitivity * Time.deltaTime, 0, 0);
                    mBlue.transform.localPosition += new Vector3(11.612904f * mSensitivity * Time.deltaTime, 0, 0);
                    if (mRed.transform.localPosition.x <= -498.7013f || mBlue.transform.localPosition.x <= -498.7013f)
                    {
                        // Only ends the outward phase early. The reverse movement begins on the
                        // following frame.
                        fkCd = 0;
                    }
                }
            }
            else if (mCurState <= 4)
            {
                // 集合起初状态
                mBlue.transform.localPosition -= new Vector3(11.612904f * mSensitivity * Time.deltaTime, 0, 0);
                mRed.transform.localPosition += new Vector3(11.612904f * mSensitivity * Time.deltaTime, 0, 0);
                // States 3 and 4 mirror the first phase: blue moves toward negative x and red
                // toward positive x, with the same limit and snap-back to the start positions.
                if (mBlue.transform.localPosition.x <= -498.7013f || mRed.transform.localPosition.x <= -498.7013f)
                {
                    mRed.transform.localPosition = mRedPos;
                    mBlue.transform.localPosition = mBluePos;
                }
            }
            else if (mCurState == 5)
            {
                // 集合结束状态
                fcCd -= Time.deltaTime;
                // State 5 mirrors state 2, using fcCd. It moves outward in the second-phase
                // direction until the time or the limit runs out, then moves back and snaps to the
                // start positions once either image crosses its start.
                if (fcCd < 0)
                {
                    mRed.transform.localPosition -= new Vector3(11.612904f * mSensitivity * Time.deltaTime, 0, 0);
                    mBlue.transform.localPosition += new Vector3(11.612904f * mSensitivity * Time.deltaTime, 0, 0);
                    if (mRed.transform.localPosition.x <= mRedPos.x || mBlue.transform.localPosition.x >= mBluePos.x)
                    {
                        mRed.transform.localPosition = mRedPos;
                        mBlue.transform.localPosition = mBluePos;
                    }
                }
                else
                {
                    mBlue.transform.localPosition -= new Vector3(11.612904f * mSensitivity * Time.deltaTime, 0, 0);
                    mRed.transform.localPosition += new Vector3(11.612904f * mSensitivity * Time.deltaTime, 0, 0);
                    if (mBlue.transform.localPosition.x <= -498.7013f || mRed.transform.localPosition.x <= -498.7013f)
                    {
                        fcCd = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 接收语音识别
        /// </summary>
        public override void SysSpeechRecognize(Model_cmd_resp_bt_e_identify_results model)
        {
            base.SysSpeechRecognize(model);

            // Speech acts as a press of the left button, and only in manual mode.
            if (mModeSelectionDropdownIndex == 0)
                return;

            // While a move request is in flight, OnLeft disables the left button until the B side
            // answers in OnMoveSelfProcess. This check keeps speech from sending overlapping
            // moves.
            if (mLeftButton.isActiveAndEnabled)
            {
                OnLeft();
            }
        }

        /// <summary>
        /// 接受界面刷新状态
        /// </summary>
        public override void SysGameInfo()
        {
            base.SysGameInfo();

            // 保存参数
            mSysData = ConnectedDeviceData.SysData as SubGameSysBlendCheckData;
            // Ignores refreshes whose SysData is not blend-check data, leaving the screen as it
            // was.
            if (mSysData == null)
                return;

            Logger.Log("mSysData " + JsonUtility.ToJson(mSysData));
            Logger.Log($" mSysData.fenkai==={mSysData.fenkaiMOHU},mSysData.curstate==={mSysData.curstate},mSysData.fenkaiFENLIE===={mSysData.fenkaiFENLIE}");

            // The B side's state also picks the sign button label: states 0/3 give the blur mark,
            // 1/4 the break mark and 2/5 the recovery mark.
            mCurState = mSysData.curstate;

            // 标记按钮文本替换
            if (mCurState == 0 || mCurState == 3)
            {
                mSignTx.text = "标记模糊点";
            }
            else if (mCurState == 1 || mCurState == 4)
            {
                mSignTx.text = "标记破裂点";
            }
            else if (mCurState == 2 || mCurState == 5)
            {
                mSignTx.text = "标记恢复点";
            }

            fenKangel = mSysData.fenkaiMOHU;
            // 999 means no value yet and is shown as "-". Other values are shown with two decimals
            // and a Δ.
            GameObjectTool.SetText(mFenKaiMoHuText, "模糊 " + (fenKangel == 999.0F ? "-" : fenKangel.ToString("f2") + "Δ"));
            fenKangelFenLie = mSysData.fenkaiFENLIE;
            // For the break readings, 1000 is shown as an out-of-range label, "<-47Δ" for the
            // first phase and ">47Δ" for the second, instead of a number.
            GameObjectTool.SetText(mFenKaiFenLieText, "破裂 " + (fenKangelFenLie == 1000.0F ? "<-47Δ" : fenKangelFenLie.ToString("f2") + "Δ"));
            fenKangelHuiFu = mSysData.fenkaiHUIFU;
            GameObjectTool.SetText(mFenKaiHuiFuText, "恢复 " + (fenKangelHuiFu == 999.0F ? "-" : fenKangelHuiFu.ToString("f2") + "Δ"));
            fuCangel = mSysData.fucouMOHU;
            GameObjectTool.SetText(mFuCouMoHuText, "模糊 " + (fuCangel == 999.0F ? "-" : fuCangel.ToString("f2") + "Δ"));
            fuCangelFenLie = mSysData.fucouFENLIE;
            GameObjectTool.SetText(mFuCouFenLieText, "破裂 " + (fuCangelFenLie == 1000.0F ? ">47Δ" : fuCangelFenLie.ToString("f2") + "Δ"));
            fuCangelHuiFu = mSysData.fucouHUIFU;
            GameObjectTool.SetText(mFuCouHuiFuText, "恢复 " + (fuCangelHuiFu == 999.0F ? "-" : fuCangelHuiFu.ToString("f2") + "Δ"));
            // CurESignDir is copied into the base view's property from each refresh.
            CurESignDir = mSysData.CurESignDir;
            Logger.Log($"mSysData.CurESignDir:{mSysData.CurESignDir}");
            // The images become visible only once B-side data has arrived. OnShow and the reset
            // confirmation hide them again.
            GameObjectTool.SetActiveSelf(mBlue.gameObject, true);
            GameObjectTool.SetActiveSelf(mRed.gameObject, true);
        }

        #endregion

        #region 收起
        /// <summary>
        /// 用于控制显示或隐藏中间控制区
        /// </summary>
        public bool IsPackUp
        {
            get { return mIsPackUp; }
            set
            {
                mIsPackUp = value;
                // True shows the DownRight control area and labels the button "收起". False hides
                // the area, labels the button "展开" and turns the icon 180 degrees.
                GameObjectTool.SetActiveSelf(mDownRight, mIsPackUp);
                if (mIsPackUp)
                {
                    GameObjectTool.SetText(mPackUpText, "收起");
                    mPackUpImageTrans.localRotation = Quaternion.Euler(0, 0, 0f);
                }
                else
                {
                    GameObjectTool.SetText(mPackUpText, "展开");
                    mPackUpImageTrans.localRotation = Quaternion.Euler(0, 0, 180f);
                }
            }
        }
        #endregion
        #region 暂停按钮
        private bool IsPause
        {
            get { return mPause; }
            set
            {
                // The begin button's label shows the action that is available: "开始" while paused
                // and "暂停" while running.
                mPause = value;
                GameObjectTool.SetText(mBeginTextButton, mPause ? "开始" : "暂停");
            }
        }
        #endregion
        /// <summary>
        /// 改变状态
        /// </summary>
        void ChangeState(ushort state, ushort A_BStartJihe = 0)
        {
            // Only records mState and sends the request. The view changes only when the B side
            // answers through OnBlendConfirm. The sensitivity is sent as the slider value times 3,
            // and the extra argument is 0 unless OnBegin passes A_BStartJihe.
            mState = state;
            new REQ_cmd_req_bt_blend_state_change(ConnectedDeviceData.Mac, state, mCurState, mModeSelectionDropdown.value, mJSLMDSlider.value * 3, mPictureDropdown.value, A_BStartJihe).Send();
        }

        /// <summary>
        /// 模式选择
        /// </summary>
        void OnModeSelectionChanged(int arg0)
        {
            Logger.Log($"OnModeSelectionChanged mode index:{arg0}");
            // The sensitivity slider is shown only in automatic mode (index 0), where OnUpdate
            // uses it for speed.
            GameObjectTool.SetActiveSelf(mJSLMD.gameObject, arg0 == 0);
        }

        /// <summary>
        /// 图片选择
        /// </summary>
        void OnPictureSelectionChanged(int arg0)
        {
            // 图片替换
            if (arg0 == 0)
            {
                // Swaps both images' sprites from the resource paths. Indexes other than 0 and 1
                // leave the current sprites in place.
                mBlue.sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/blend/Check/cat_blue"));
                mRed.sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/blend/Check/cat_red"));
            }
            else if (arg0 == 1)
            {
                mBlue.sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/blend/Check/C/blue"));
                mRed.sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("Texture/blend/Check/C/red"));
            }
        }

        /// <summary>
        /// 视标大小槽位
        /// </summary>
        void OnSightSizeChanged(int arg0)
        {
            Logger.Log($"OnSightSizeChanged size index:{arg0}");
        }

        /// <summary>
        /// B端返回自动模式图标初始位置
        /// </summary>
        void OnBResponseTrainingParam(Resp resp)
        {
            Model_cmd_resp_bt_response_training_param rp = resp.model as Model_cmd_resp_bt_response_training_param;
            // When ConnectedDeviceData is null the Mac check is skipped and the reply is applied.
            if ((ConnectedDeviceData != null) && (rp.Mac != ConnectedDeviceData.Mac))
            {
                return;
            }
            SubGameSysARequestBlendData subGameSysARequestBlendData = rp.GameParam as SubGameSysARequestBlendData;
            if (subGameSysARequestBlendData == null)
            {
                Logger.LogError($"从B端获取到的数据有问题.GameType:{rp.GameType},Content:{rp.Content}");
                return;
            }
            // Puts both images back at the x positions the B side reports, with y and z set to 0.
            // InitParam asks for this when a confirmed state already exists.
            mRed.transform.localPosition = new Vector3(subGameSysARequestBlendData.RedX, 0, 0);
            mBlue.transform.localPosition = new Vector3(subGameSysARequestBlendData.BlueX, 0, 0);
        }

        /// <summary>
        /// B端返回图标移动状态
        /// </summary>
        private void OnMoveSelfProcess(Resp resp)
        {
            Model_cmd_resp_bt_blend_move_self_process rp = resp.model as Model_cmd_resp_bt_blend_move_self_process;
            if ((ConnectedDeviceData != null) && (rp.Mac != ConnectedDeviceData.Mac))
            {
                return;
            }
            // Any tween still running is killed first, so two moves never drive the same image at
            // once.
            if (mRedTweenerCore != null)
            {
                mRedTweenerCore.Kill();
                mRedTweenerCore = null;
            }
            if (mBlueTweenerCore != null)
            {
                mBlueTweenerCore.Kill();
                mBlueTweenerCore = null;
            }

            // State 0 starts a move: both images snap to their begin x values and tween to their
            // end x values over MoveTime. The completion callback is attached only to the blue
            // tween, which assumes both tweens share the same duration.
            if (rp.State == 0)
            {
                // 初始状态，图标复位
                mRed.transform.localPosition = new Vector3(rp.RedBeginX, 0, 0);
                mBlue.transform.localPosition = new Vector3(rp.BlueBeginX, 0, 0);
                mRedTweenerCore = mRed.transform.DOLocalMoveX(rp.RedEndX, rp.MoveTime);
                mBlueTweenerCore = mBlue.transform.DOLocalMoveX(rp.BlueEndX, rp.MoveTime);  // 这个动画此处默认是相同的
                // Clears both references once the move ends, so the next message has nothing left
                // to kill.
                mBlueTweenerCore.onComplete += () =>
                {
                    mRedTweenerCore = mBlueTweenerCore = null;
                };
            }
            else
            {
                // Any other state is the B side's final sync. Both images jump to their end
                // positions, and only here is the left button enabled again after OnLeft disabled
                // it.
                mRed.transform.localPosition = new Vector3(rp.RedEndX, 0, 0);
                mBlue.transform.localPosition = new Vector3(rp.BlueEndX, 0, 0);
                // 这个时间点是B端再次发来同步数据
                GameObjectTool.SetButtonEnable(mLeftButton, true);
            }
        }

        private void OnInitParam(ref EventArguments ea)
        {
            // Handles the init-parameter game event. Replies meant for another device are dropped,
            // and the rest are applied through InitParam.
            Model_cmd_resp_bt_sys_blend_init_param model = ea.param as Model_cmd_resp_bt_sys_blend_init_param;
            // B端有考官id时，id不匹配的设备数据过来数据时直接丢弃
            if ((ConnectedDeviceData != null) && (model.Mac != ConnectedDeviceData.Mac))
            {
                return;
            }
            InitParam(model);
        }

        private void InitParam(Model_cmd_resp_bt_sys_blend_init_param mode)
        {
            // 自动和手动
            mModeSelectionDropdownIndex = (int)mode.mode;
            // Setting a dropdown value raises its onValueChanged when the value changes. This
            // updates the slider visibility and the sprites through the handlers connected in
            // InitEvent.
            mModeSelectionDropdown.value = mModeSelectionDropdownIndex;

            // 图片类型
            mPictureDropdownIndex = (int)mode.pictureType;
            mPictureDropdown.value = mPictureDropdownIndex;

            // 移动速度
            mSensitivity = mode.speed * 0.1f;

            // 检查项 1位模糊 2位分裂 3位恢复
            mChoiseModel = mode.choiseMode;
            // Bits 1, 2 and 3 of mChoiseModel, as BitUtil numbers them, select blur, break and
            // recovery. Only the combinations 1+2+3, 1+2, 2+3 and 2 alone set a tip, and any other
            // combination keeps the previous tip text.
            if (BitUtil.GetBit(mChoiseModel, 1) && BitUtil.GetBit(mChoiseModel, 2) && BitUtil.GetBit(mChoiseModel, 3))
            {
                GameObjectTool.SetText(mLeftTipText, "点击“开始”按钮开始散开检查，您会依次看到图像变模糊，图像变成两个，两个图像变成一个，当出现以上情况时，依次点击标记模糊点、标记破裂点、标记恢复点按钮。再次点击“开始”按钮开始集合检查，并重复上述操作。");
            }
            else if (BitUtil.GetBit(mChoiseModel, 1) && BitUtil.GetBit(mChoiseModel, 2))
            {
                GameObjectTool.SetText(mLeftTipText, "点击“开始”按钮开始散开检查，您会依次看到图像变模糊，图像变成两个，当出现以上情况时，依次点击标记模糊点、标记破裂点按钮。再次点击“开始”按钮开始集合检查，并重复上述操作。");
            }
            else if (BitUtil.GetBit(mChoiseModel, 2) && BitUtil.GetBit(mChoiseModel, 3))
            {
                GameObjectTool.SetText(mLeftTipText, "点击“开始”按钮开始散开检查，您会依次看到图像变成两个，两个图像变成一个，当出现以上情况时，依次点击标记破裂点、标记恢复点按钮。再次点击“开始”按钮开始集合检查，并重复上述操作。");
            }
            else if (BitUtil.GetBit(mChoiseModel, 2))
            {
                GameObjectTool.SetText(mLeftTipText, "点击“开始”按钮开始散开检查，您会看到图像变成两个，当出现以上情况时，点击标记破裂点按钮。再次点击“开始”按钮开始集合检查，并重复上述操作。");
            }
            // Each readout pair is shown only when its bit is set. The Line_front child under the
            // previous readout is hidden when the following item is off. For example, with bits 1
            // and 2 set and bit 3 clear, the recovery readouts disappear and the break readouts
            // lose their line.
            bool choiseMode0 = BitUtil.GetBit(mChoiseModel, 1);
            GameObjectTool.SetActiveSelf(mFenKaiMoHuText.gameObject, choiseMode0);
            GameObjectTool.SetActiveSelf(mFuCouMoHuText.gameObject, choiseMode0);
            bool choiseMode1 = BitUtil.GetBit(mChoiseModel, 2);
            GameObjectTool.SetActiveSelf(mFenKaiFenLieText.gameObject, choiseMode1);
            GameObjectTool.SetActiveSelf(mFuCouFenLieText.gameObject, choiseMode1);
            if (!choiseMode1)
            {
                GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(mFenKaiMoHuText.gameObject, "Line_front"), false);
                GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(mFuCouMoHuText.gameObject, "Line_front"), false);
            }
            bool choiseMode2 = BitUtil.GetBit(mChoiseModel, 3);
            GameObjectTool.SetActiveSelf(mFenKaiHuiFuText.gameObject, choiseMode2);
            GameObjectTool.SetActiveSelf(mFuCouHuiFuText.gameObject, choiseMode2);
            if (!choiseMode2)
            {
                GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(mFenKaiFenLieText.gameObject, "Line_front"), false);
                GameObjectTool.SetActiveSelf(GameObjectTool.FindChildObj(mFuCouFenLieText.gameObject, "Line_front"), false);
            }

            // 界面显示
            GameObjectTool.SetText(mJSLMDText, (mode.speed * 0.1f).ToString("f2"));
            // speed × 0.1 is the sensitivity, so a speed of 8 gives 0.8, shown as "0.80", and puts
            // the slider at about 0.267.
            mJSLMDSlider.value = mSensitivity / 3.0f;

            // 判断是否有调节的历史数据
            var model = SQSingleton<SubGameCheckDataManager>.Instance.GetBendConfirmParam(ConnectedDeviceData.Mac);
            // A stored confirmation with State above 0 means a check was already under way. In
            // that case the B side is asked for the image positions instead of being reset.
            if (model != null && model.State > 0)
            {
                // 重新请求数据
                new REQ_cmd_req_bt_request_training_param(mode.Mac).Send();
            }
            else
            {
                // With no history, a reset request is sent, and its confirmation brings the screen
                // to the idle layout.
                ChangeState(0);
            }
        }

        /// <summary>
        /// 调节检查确认的回调
        /// </summary>
        void OnBlendConfirm(Resp resp)
        {
            Model_cmd_resp_bt_blend_confirm model = resp.model as Model_cmd_resp_bt_blend_confirm;

            // B端有考官id时，id不匹配的设备数据过来数据时直接丢弃
            if ((ConnectedDeviceData != null) && (model.Mac != ConnectedDeviceData.Mac))
            {
                return;
            }
            // 获取主动发状态
            mState = model.State;
            // 服务器状态
            mCurState = model.CurState;
            // The B side's mode and sensitivity overwrite the local choices, so both sides stay in
            // step after each confirmation.
            mModeSelectionDropdownIndex = model.ModeIndex;
            mModeSelectionDropdown.value = mModeSelectionDropdownIndex;
            mSensitivity = model.JSLMD;
            mJSLMDSlider.value = model.JSLMD / 3.0f;
            Logger.Log($"OnBlendConfirm mState:{mState},mCurState:{mCurState},model.JSLMD:{model.JSLMD}");

            // Chooses the layout from the confirmed local step. Steps 0 and 3 reset, 1 starts a
            // phase, 2 marks a point, and any other value is only logged.
            switch (mState)
            {
                // 重置，开始检查    客户端(A)状态，客户端发送数据时用该状态，服务端发送数据时用服务端(B)状态
                case 0:
                // A reset clears the marks, restores every timer and the second-phase flag, and
                // zeroes both images' positions. It then shows only the begin and pack-up buttons
                // and hides the images until the next SysGameInfo.
                case 3:
                    IsPause = true;
                    // 数据清零
                    mCurState = 0;
                    fenKangel = 0;
                    fenKangelFenLie = 0;
                    fenKangelHuiFu = 0;
                    fuCangel = 0;
                    fuCangelFenLie = 0;
                    fuCangelHuiFu = 0;
                    fkCd = 5;
                    fcCd = 5;
                    restCd = 10;
                    startJihe = false;
                    A_BStartJihe = 0;

                    mRed.transform.localPosition = Vector3.zero;
                    mBlue.transform.localPosition = Vector3.zero;

                    InitText();
                    GameObjectTool.SetActiveSelf(mSignButton.gameObject, false);
                    GameObjectTool.SetActiveSelf(mBeginButton.gameObject, true);
                    IsPackUp = true;
                    GameObjectTool.SetActiveSelf(mPackUpButton.gameObject, true);
                    GameObjectTool.SetActiveSelf(mLeftButton.gameObject, false);
                    GameObjectTool.SetActiveSelf(mBlue.gameObject, false);
                    GameObjectTool.SetActiveSelf(mRed.gameObject, false);
                    break;
                // 开始，散开检查前集合检查  客户端(A)状态，客户端发送数据时用该状态，服务端发送数据时用服务端(B)状态
                case 1:
                    // Begin collapses the control area and hides the begin and pack-up buttons, so
                    // the user can only mark points from here on.
                    IsPackUp = false;
                    // Automatic mode clears the pause so OnUpdate moves the images. Manual mode
                    // shows the left button and keeps the pause, so movement comes only from move
                    // requests.
                    if (mModeSelectionDropdown.value == 0)
                    {
                        GameObjectTool.SetActiveSelf(mLeftButton.gameObject, false);
                        IsPause = false;
                    }
                    else
                    {
                        GameObjectTool.SetActiveSelf(mLeftButton.gameObject, true);
                        IsPause = true;
                    }
                    GameObjectTool.SetActiveSelf(mPackUpButton.gameObject, false);
                    GameObjectTool.SetActiveSelf(mSignButton.gameObject, true);
                    GameObjectTool.SetActiveSelf(mBeginButton.gameObject, false);
                    break;
                // 标记状态  客户端(A)状态，客户端发送数据时用该状态，服务端发送数据时用服务端(B)状态
                case 2:
                    // 如果是分裂，恢复集合复位
                    if (mCurState == 3 || (!BitUtil.GetBit(mChoiseModel, 1) && mCurState == 4))
                    {
                        // A mark that moves the B side into state 3, or into state 4 when blur is
                        // not checked, ends the first phase. The images are reset and hidden, the
                        // mark button is hidden, and startJihe starts the restCd wait before the
                        // begin button returns. Marks in other states change nothing here.
                        IsPause = true;
                        Logger.Log($"ResetImgPos mRedPos:{mRedPos},mBluePos:{mBluePos}");
                        mRed.transform.localPosition = mRedPos;
                        mBlue.transform.localPosition = mBluePos;
                        GameObjectTool.SetText(mRongHeAngleText, "0Δ");
                        GameObjectTool.SetActiveSelf(mSignButton.gameObject, false);
                        startJihe = true;
                        GameObjectTool.SetActiveSelf(mLeftButton.gameObject, false);
                        GameObjectTool.SetActiveSelf(mBlue.gameObject, false);
                        GameObjectTool.SetActiveSelf(mRed.gameObject, false);
                    }
                    break;

                default:
                    Logger.LogError($"状态错误mState:{mState}");
                    break;
            }
        }

        #region 按钮响应
        /// <summary>
        /// 开始按钮点击
        /// </summary>
        void OnBegin()
        {
            // Button presses are ignored while the device is paused.
            SourceManager.Instance.PlayButtonAudio();
            if (ConnectedDeviceData.State == BLUETOOTH_DEVICE_STATE.GAME_PAUSE)
                return;

            // Passes A_BStartJihe, which is 0 for the first begin and 2 once the wait after the
            // first phase has passed.
            ChangeState(1, (ushort)A_BStartJihe);
        }

        /// <summary>
        /// 标记按钮
        /// </summary>
        void OnSign()
        {
            SourceManager.Instance.PlayButtonAudio();
            if (ConnectedDeviceData.State == BLUETOOTH_DEVICE_STATE.GAME_PAUSE)
                return;

            ChangeState(2);
        }

        /// <summary>
        /// 请求重置
        /// </summary>
        void OnReset()
        {
            SourceManager.Instance.PlayButtonAudio();
            if (ConnectedDeviceData.State == BLUETOOTH_DEVICE_STATE.GAME_PAUSE)
                return;

            ChangeState(3);
        }

        /// <summary>
        /// 左操作(图片向左移动)
        /// </summary>
        void OnLeft()
        {
            if (ConnectedDeviceData.State == BLUETOOTH_DEVICE_STATE.GAME_PAUSE)
                return;

            // Only red1 is given an initial value; every other local is assigned in both branches
            // below.
            float blue, blue1, red, red1 = 0;
            // In states 0, 1 and 5, one step moves blue by +12 and red by -12. For example, red at
            // -100 gives red1 = -112. If red1 would reach -498.7013 or below, both the begin and
            // end values become the start positions, so the move returns the images to their
            // start.
            if (mCurState < 2 || mCurState == 5)
            {
                // 当左边状态时 往左动
                blue = mBlue.transform.localPosition.x;
                blue1 = blue + UNIT_PIXEL;
                red = mRed.transform.localPosition.x;
                red1 = red - UNIT_PIXEL;
                // The other states step the opposite way, with blue by -12 and red by +12, and the
                // same snap-back check applied to blue.
                if (red1 <= -498.7013f)
                {
                    blue = blue1 = mBluePos.x;
                    red = red1 = mRedPos.x;
                }
            }
            else
            {
                //当右边状态时 往左动
                red = mRed.transform.localPosition.x;
                red1 = red + UNIT_PIXEL;
                blue = mBlue.transform.localPosition.x;
                blue1 = blue - UNIT_PIXEL;
                if (blue1 <= -498.7013f)
                {
                    blue = blue1 = mBluePos.x;
                    red = red1 = mRedPos.x;
                }
            }
            // Disabled until OnMoveSelfProcess receives the final sync. Until then, further
            // presses and speech commands are blocked.
            GameObjectTool.SetButtonEnable(mLeftButton, false);
            // The move duration is 1 / mSensitivity seconds, for example 1.25 s at 0.8. The begin
            // and end x values for each image are sent so the B side can replay the same move.
            new REQ_cmd_req_bt_blend_move_self(ConnectedDeviceData.Mac, 1f / mSensitivity, red, red1, blue, blue1).Send();
        }

        /// <summary>
        /// 右操作(图片向右移动)
        /// </summary>
        void OnRight()
        {
            if (ConnectedDeviceData.State == BLUETOOTH_DEVICE_STATE.GAME_PAUSE)
                return;

            // Moves only after a begin request, when mState is 1. Like OnLeft, it disables the
            // left button until the B side's final sync arrives.
            if (mState != 1)
                return;

            SourceManager.Instance.PlayButtonAudio();
            float blue, blue1, red, red1 = 0;
            // Mirrors OnLeft. State 0 steps blue by -12 and red by +12, and all other states step
            // the other way. Either case snaps back to the start positions at the -498.7013 limit.
            if (mCurState == 0)
            {
                // 当左边状态时 往右动
                blue = mBlue.transform.localPosition.x;
                blue1 = blue - UNIT_PIXEL;
                red = mRed.transform.localPosition.x;
                red1 = red + UNIT_PIXEL;
                if (blue1 <= -498.7013f)
                {
                    blue = blue1 = mBluePos.x;
                    red = red1 = mRedPos.x;
                }
            }
            else
            {
                //当右边状态时 往右动
                red = mRed.transform.localPosition.x;
                red1 = red - UNIT_PIXEL;
                blue = mBlue.transform.localPosition.x;
                blue1 = blue + UNIT_PIXEL;
                if (red1 <= -498.7013f)
                {
                    blue = blue1 = mBluePos.x;
                    red = red1 = mRedPos.x;
                }
            }
            GameObjectTool.SetButtonEnable(mLeftButton, false);
            new REQ_cmd_req_bt_blend_move_self(ConnectedDeviceData.Mac, 1f / mSensitivity, red, red1, blue, blue1).Send();
        }

        /// <summary>
        /// 收起
        /// </summary>
        void OnPackUp()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Flips IsPackUp, which shows or hides the control area and updates the button's label
            // and icon.
            if (IsPackUp)
            {
                IsPackUp = false;
            }
            else
            {
                IsPackUp = true;
            }
        }

        /// <summary>
        /// 集散棱镜度变化
        /// </summary>
        void OnJSLMDChanged(float arg0)
        {
            // Rounds the slider value to the nearest 0.001 before the value is written back. Writing
            // back the rounded value fires this handler again. For example, 0.26667 becomes 0.267
            // and is shown as 0.80.
            float val = Mathf.RoundToInt(arg0 * 1000) * 0.001f;
            // The written-back value goes through this handler again. The second pass produces the
            // same rounded number, so it does not set the value again.
            mJSLMDSlider.value = val;
            GameObjectTool.SetText(mJSLMDText, (val * 3).ToString("f2"));
        }

        /// <summary>
        /// 提示图标显示
        /// </summary>
        void OnSpread()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Sends the open-item panel event with the connected device's data.
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_GAMEITEM_OPEN, ConnectedDeviceData);
        }


        #endregion
    }
}
