/*
 * Edits the device's volume in tenths from 0 to 1 and an on/off switch for the effect sound. On
 * show it pauses the device's project, requests the current sound settings, and covers the panel
 * with a waiting overlay whose three dots pulse until SyncShow is given the reply and restores the
 * normal backdrop. The slider and the plus and minus buttons all feed OnSoundChange, which snaps
 * the value to tenths and keeps the label and stored value in step. Confirming sends the value
 * scaled to 0..10 together with the switch as 1 or 0. Hiding asks the device to resume.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 声音设置
    /// </summary>
    public class SoundSettingView: BasePanelAdapter
    {
        /// <summary>
        /// 遮罩
        /// </summary>
        private GameObject mBgDark;

        /// <summary>
        /// 暗色背景
        /// </summary>
        private GameObject mDarkBg;

        /// <summary>
        /// 提示文本
        /// </summary>
        private Text mTipText;

        /// <summary>
        /// 带
        /// </summary>
        private RectTransform mBallLeft;

        /// <summary>
        /// 带
        /// </summary>
        private RectTransform mBallCenter;

        /// <summary>
        /// 带
        /// </summary>
        private RectTransform mBallRight;

        /// <summary>
        /// 确认
        /// </summary>
        private Button SureButton;

        /// <summary>
        /// 取消
        /// </summary>
        private Button CancleButton;

        /// <summary>
        /// 关闭
        /// </summary>
        private Button CloseButton;

        /// <summary>
        /// 减小
        /// </summary>
        private Button ReduceButton;

        /// <summary>
        /// 增加
        /// </summary>
        private Button AddButton;

        /// <summary>
        /// 声音进度条
        /// </summary>
        private Slider SoundSlider;

        /// <summary>
        /// 声音数值
        /// </summary>
        private Text SoundTx;

        /// <summary>
        /// 声音开关
        /// </summary>
        private Toggle SoundToggle;

        /// <summary>
        /// 声音数值
        /// </summary>
        private float mSoundValue;

        /// <summary>
        /// 是否开启提示音
        /// </summary>
        private bool mSoundIsOn;

        /// <summary>
        /// 玩家数据
        /// </summary>
        private PlayerUnit mPlayer;

        private readonly Vector2 mBigSize = new Vector2(30, 30);

        private readonly Vector2 mNormalSize = new Vector2(21, 21);

        private readonly Vector2 mSmallSize = new Vector2(15, 15);

        /// <summary>
        /// Sizes cycled across the three dots. RefreshSize indexes this list modulo 3, so exactly
        /// three entries are needed.
        /// </summary>
        private readonly List<Vector2> SIZE_LIST = new List<Vector2>()
        {
            new Vector2(30, 30),
            new Vector2(21, 21),
            new Vector2(15, 15)
        };

        /// <summary>
        /// 变化时间
        /// </summary>
        private float mTempTime;

        /// <summary>
        /// 秒变化
        /// </summary>
        private float mMaxChangeTime = 1f;

        /// <summary>
        /// 球状idx
        /// </summary>
        private int mIndex;

        /// <summary>
        /// 变化时长
        /// </summary>
        private const float MAX_CHANGE_TIME = 0.18f;

        /// <summary>
        /// 面板名称
        /// </summary>
        public static string PanelName => "PANEL_SOUNDSETTING_VIEW";

        /// <summary>
        /// 构造方法
        /// </summary>
        public SoundSettingView()
        {
            this.panelType = EPanelType.Tips;
            this.panelLevel = 1;
            this.SetPanelPrefabPath("UI/M_Prefabs/SoundSettingPanel");
        }

        public override void Init()
        {
            base.Init();
            this.mBgDark = GameObjectTool.FindChildObj(this.Root, "BgDark");
            this.mDarkBg = GameObjectTool.FindChildObj(this.Root, "DarkBg");
            this.mTipText = GameObjectTool.GetChildUIScript<Text>(this.Root, "DarkBg/TipText");
            this.mBallLeft = GameObjectTool.GetChildUIScript<RectTransform>(this.Root, "DarkBg/BallLeft");
            this.mBallCenter = GameObjectTool.GetChildUIScript<RectTransform>(this.Root, "DarkBg/BallCenter");
            this.mBallRight = GameObjectTool.GetChildUIScript<RectTransform>(this.Root, "DarkBg/BallRight");
            this.SureButton = GameObjectTool.GetChildUIScript<Button>(this.Root, "SureButton");
            this.CancleButton = GameObjectTool.GetChildUIScript<Button>(this.Root, "CancleButton");
            this.CloseButton = GameObjectTool.GetChildUIScript<Button>(this.Root, "CloseButton");
            // The plus and minus buttons are children of the slider object.
            this.ReduceButton = GameObjectTool.GetChildUIScript<Button>(this.Root, "Slider/ReduceBtn");
            this.AddButton = GameObjectTool.GetChildUIScript<Button>(this.Root, "Slider/AddBtn");
            this.SoundSlider = GameObjectTool.GetChildUIScript<Slider>(this.Root, "Slider");
            this.SoundTx = GameObjectTool.GetChildUIScript<Text>(this.Root, "Slider/Handle Slide Area/Handle/Num");
            this.SoundToggle = GameObjectTool.GetChildUIScript<Toggle>(this.Root, "Toggle");
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        /// <param name="mod"></param>
        public void SyncShow(Model_cmd_resp_bt_get_sound_complete mod)
        {
            GameObjectTool.SetActiveSelf(this.mBgDark, true);
            GameObjectTool.SetActiveSelf(this.mDarkBg, false);
            // The reply ends the waiting state, so the overlay and its dot animation stop here.
            GlobalFunction.GTimer.RemoveUpdateHandler(this.OnUpdate);
            // The device volume comes as 0..10 and the slider runs 0..1; for example, 7 becomes
            // 0.7.
            var num = (float)mod.soundValue / 10;
            this.SoundSlider.value = num;
            // Called directly because setting a slider to its current value raises no change
            // event, and the label and stored value must still update.
            this.OnSoundChange(num);
            this.SoundToggle.isOn = mod.effectSound == 1;
            // Likewise, the toggle raises its event only when it changes, so the stored flag is
            // set explicitly.
            this.OnSoundToggleChange(this.SoundToggle.isOn);
        }
        
        public override void InitEvent()
        {
            base.InitEvent();
            this.SureButton.onClick.AddListener(OnSure);
            this.CancleButton.onClick.AddListener(OnClose);
            this.CloseButton.onClick.AddListener(OnClose);
            this.ReduceButton.onClick.AddListener(OnReduce);
            this.AddButton.onClick.AddListener(OnAdd);
            this.SoundSlider.onValueChanged.AddListener(OnSoundChange);
            this.SoundToggle.onValueChanged.AddListener(OnSoundToggleChange);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Resets the dot animation so that each showing starts from the first size pattern.
            this.mIndex = 0;
            this.mTempTime = 0;
            this.mMaxChangeTime = MAX_CHANGE_TIME;
            this.mPlayer = this.m_params as PlayerUnit;

            // 发送数据
            var req1 = new REQ_cmd_req_bt_running_state(mPlayer.Mac, RUNNING_STATE.PAUSE);
            // Pauses the device's project and asks for its current sound values. The reply reaches
            // SyncShow, which ends the waiting overlay started below.
            req1.Send();
            var req2 = new REQ_cmd_req_bt_get_sound(mPlayer.Mac);
            req2.Send();

            GameObjectTool.SetActiveSelf(this.mDarkBg, true);
            GameObjectTool.SetActiveSelf(this.mBgDark, false);
            GameObjectTool.SetText(this.mTipText, "声音参数同步中,当前项目暂停");
            GlobalFunction.GTimer.AddUpdateHandler(this.OnUpdate);
        }

        public override void OnHide()
        {
            base.OnHide();
            GlobalFunction.GTimer.RemoveUpdateHandler(this.OnUpdate);
            
            // Resumes the project paused in OnShow.
            var req = new REQ_cmd_req_bt_running_state(mPlayer.Mac, RUNNING_STATE.RESUME);
            req.Send();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void OnClose()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.DestroyPanel(this);
        }

        /// <summary>
        /// 确认
        /// </summary>
        private void OnSure()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Scales back to the device's 0..10 range, so 0.7 becomes 7. The result arrives later
            // through the change-sound reply.
            var val = (ushort)(this.mSoundValue * 10);
            var bol = (ushort)(this.mSoundIsOn ? 1 : 0);
            var req = new REQ_cmd_req_bt_up_sound(mPlayer.Mac, val, bol);
            req.Send();
        }

        private bool OnUpdate(float delTime)
        {
            // One size step for each 0.18 seconds of accumulated frame time, because the threshold
            // rises by that amount after each step.
            this.mTempTime += Time.deltaTime;
            if (this.mTempTime >= this.mMaxChangeTime)
            {
                this.mMaxChangeTime += MAX_CHANGE_TIME;

                this.RefreshSize();
                this.mIndex++;
            }

            return false;
        }

        private void RefreshSize()
        {
            // Each dot takes the size one place after its left neighbour's. Index 0 gives 30, 21
            // and 15 from left to right, and index 1 gives 21, 15 and 30.
            this.mBallLeft.sizeDelta = this.SIZE_LIST[this.mIndex % 3];
            this.mBallCenter.sizeDelta = this.SIZE_LIST[(this.mIndex + 1) % 3];
            this.mBallRight.sizeDelta = this.SIZE_LIST[(this.mIndex + 2) % 3];
        }

        private void OnAdd()
        {
            // Steps 0.1 toward 1 and clamps, so 0.95 becomes 1. The slider change then runs
            // OnSoundChange, which snaps the value to a tenth.
            if (this.SoundSlider.value >= 1)
            {
                return;
            }

            var num = this.SoundSlider.value + 0.1f;
            this.SoundSlider.value = num > 1 ? 1 : num;
        }

        private void OnReduce()
        {
            // Steps 0.1 toward 0 and clamps, so 0.05 becomes 0. OnSoundChange then snaps the
            // result.
            if (this.SoundSlider.value <= 0)
            {
                return;
            }

            var num = this.SoundSlider.value - 0.1f;
            this.SoundSlider.value = num < 0 ? 0 : num;
        }

        private void OnSoundToggleChange(bool arg0)
        {
            this.mSoundIsOn = arg0;
        }

        private void OnSoundChange(float num)
        {
            // 处理数据
            num = Mathf.RoundToInt(num * 10f) / 10f;
            // The value is rounded to the nearest tenth: 0.46 gives RoundToInt(4.6) = 5, so 0.5.
            // Writing it back raises the change event again, but that value is already rounded, so
            // the second pass writes nothing.
            if (this.SoundSlider.value != num)
            {
                this.SoundSlider.value = num;
            }

            this.SoundTx.text = num + "";
            this.mSoundValue = num;
        }
    }
}
