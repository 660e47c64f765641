/*
 * Lets the user set an eye distance in whole millimetres from 52 to 76 and a jaw support distance
 * in half-millimetre steps from 84 to 123, keeping an input field, a slider and a handle label in
 * step for each value. On show it reads the starting values from the PlayerUnit passed as the
 * panel parameter, turning the player's stored step counts into millimetres, and asks the device
 * at the player's address to pause; on hide it asks the device to resume. Confirming turns the
 * millimetres back into step counts, sends them with the player id, and shows a waiting overlay
 * whose three dots pulse in turn until the panel is hidden.
 */
using System.Collections.Generic;
using DG.Tweening;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 瞳距/下颚支撑架 设置
    /// </summary>
    public class PupillarydisJawdisSettingView: BasePanelAdapter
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
        /// 眼部输入框
        /// </summary>
        private InputField EyeDistanceInput;

        /// <summary>
        /// 下颚输入框
        /// </summary>
        private InputField JawDistanceInput;

        /// <summary>
        /// 眼部数值
        /// </summary>
        private Slider EyeDistanceSlider;

        /// <summary>
        /// 下颚数值
        /// </summary>
        private Slider JawDistanceSlider;

        /// <summary>
        /// 眼部进度文本
        /// </summary>
        private Text EyeDistanceSText;

        /// <summary>
        /// 下颚进度文本
        /// </summary>
        private Text JawDistanceSText;

        /// <summary>
        /// 眼部左侧数值
        /// </summary>
        private Text EyeDistanceSBeginText;

        /// <summary>
        /// 眼部右侧数值
        /// </summary>
        private Text EyeDistanceSEndText;

        /// <summary>
        /// 下颚左侧数值
        /// </summary>
        private Text JawDistanceSBeginText;

        /// <summary>
        /// 下颚右侧数值
        /// </summary>
        private Text JawDistanceSEndText;

        /// <summary>
        /// 眼部数值
        /// </summary>
        private int EyeDistance;

        /// <summary>
        /// 下颚数值
        /// </summary>
        private float JawDistance;

        /// <summary>
        /// 玩家数据
        /// </summary>
        private PlayerUnit mPlayer;

        private readonly Vector2 mBigSize = new Vector2(30, 30);

        private readonly Vector2 mNormalSize = new Vector2(21, 21);

        private readonly Vector2 mSmallSize = new Vector2(15, 15);

        /// <summary>
        /// Dot sizes from largest to smallest. RefreshSize indexes this list modulo 3, so it must
        /// keep exactly three entries.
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
        public static string PanelName => "PANEL_PJSETTING_VIEW";
        
        /// <summary>
        /// 构造方法
        /// </summary>
        public PupillarydisJawdisSettingView()
        {
            // Opened as a tips-type panel at level 1, built from the prefab at this path.
            this.panelType = EPanelType.Tips;
            this.panelLevel = 1;
            this.SetPanelPrefabPath("UI/M_Prefabs/PupillarydisJawdisSettingPanel");
        }

        public override void Init()
        {
            base.Init();
            // Every lookup is a path under the prefab root. InitEvent, OnShow and the sync methods
            // dereference these fields, so renaming a child in the prefab breaks them.
            this.mBgDark = GameObjectTool.FindChildObj(this.Root, "BgDark");
            this.mDarkBg = GameObjectTool.FindChildObj(this.Root, "DarkBg");
            this.mTipText = GameObjectTool.GetChildUIScript<Text>(this.Root, "DarkBg/TipText");
            this.mBallLeft = GameObjectTool.GetChildUIScript<RectTransform>(this.Root, "DarkBg/BallLeft");
            this.mBallCenter = GameObjectTool.GetChildUIScript<RectTransform>(this.Root, "DarkBg/BallCenter");
            this.mBallRight = GameObjectTool.GetChildUIScript<RectTransform>(this.Root, "DarkBg/BallRight");
            this.SureButton = GameObjectTool.GetChildUIScript<Button>(this.Root, "SureButton");
            this.CancleButton = GameObjectTool.GetChildUIScript<Button>(this.Root, "CancleButton");
            this.CloseButton = GameObjectTool.GetChildUIScript<Button>(this.Root, "CloseButton");
            this.EyeDistanceInput = GameObjectTool.GetChildUIScript<InputField>(this.Root, "EyeDistance/Input");
            this.JawDistanceInput = GameObjectTool.GetChildUIScript<InputField>(this.Root, "JawDistance/Input");
            this.EyeDistanceSlider = GameObjectTool.GetChildUIScript<Slider>(this.Root, "EyeDistance/Slider");
            this.JawDistanceSlider = GameObjectTool.GetChildUIScript<Slider>(this.Root, "JawDistance/Slider");
            this.EyeDistanceSText = GameObjectTool.GetChildUIScript<Text>(this.Root, "EyeDistance/Slider/Handle Slide Area/Handle/bg/Num");
            this.JawDistanceSText = GameObjectTool.GetChildUIScript<Text>(this.Root, "JawDistance/Slider/Handle Slide Area/Handle/bg/Num");
            this.EyeDistanceSBeginText = GameObjectTool.GetChildUIScript<Text>(this.Root, "EyeDistance/Slider/begin");
            this.EyeDistanceSEndText = GameObjectTool.GetChildUIScript<Text>(this.Root, "EyeDistance/Slider/end");
            this.JawDistanceSBeginText = GameObjectTool.GetChildUIScript<Text>(this.Root, "JawDistance/Slider/Handle Slide Area/begin");
            this.JawDistanceSEndText = GameObjectTool.GetChildUIScript<Text>(this.Root, "JawDistance/Slider/Handle Slide Area/end");
        }
        
        /// <summary>
        /// 修改成功了
        /// </summary>
        public void ChangeJPSucc()
        {
            // Called once the change has succeeded; it removes this panel.
            UIPanelManager.DestroyPanel(this);
        }
        
        public override void InitEvent()
        {
            base.InitEvent();
            // Inputs react only when editing ends, while sliders react on every change. Both
            // routes end in SyncEyeDistance or SyncJawDistance.
            this.EyeDistanceInput.onEndEdit.AddListener(OnEyeDistanceInputEndEdit);
            this.JawDistanceInput.onEndEdit.AddListener(OnJawDistanceInputEndEdit);
            this.EyeDistanceSlider.onValueChanged.AddListener(OnEyeDistanceSliderChanged);
            this.JawDistanceSlider.onValueChanged.AddListener(OnJawDistanceSliderChanged);
            this.SureButton.onClick.AddListener(OnSure);
            this.CancleButton.onClick.AddListener(OnClose);
            this.CloseButton.onClick.AddListener(OnClose);
        }

        public override void OnShow()
        {
            base.OnShow();
            // These range labels match the clamp limits in the end-edit handlers and the slider
            // mapping formulas.
            GameObjectTool.SetText(this.EyeDistanceSBeginText, 52.ToString());
            GameObjectTool.SetText(this.EyeDistanceSEndText, 76.ToString());
            GameObjectTool.SetText(this.JawDistanceSBeginText, 84.ToString());
            GameObjectTool.SetText(this.JawDistanceSEndText, 123.ToString());
            // Resets the pulse animation so that each showing starts from the first size pattern,
            // with the first step after 0.18 seconds.
            this.mIndex = 0;
            this.mTempTime = 0;
            this.mMaxChangeTime = MAX_CHANGE_TIME;
            this.mPlayer = this.m_params as PlayerUnit;
            if (this.mPlayer == null)
            {
                // Without a player, both values start at their minimum.
                this.SyncEyeDistance(52);
                this.SyncJawDistance(84f);
            }
            else
            {
                // Player values are stored as steps above the minimum: eye steps are whole
                // millimetres and jaw steps are half millimetres. For example, Pupillarydis 8
                // shows as 60 mm and Jawdis 33 shows as 100.5 mm.
                this.SyncEyeDistance((int) this.mPlayer.Pupillarydis + 52);
                this.SyncJawDistance(mPlayer.Jawdis * 0.5f + 84f);
            }

            // 发送数据
            if (this.mPlayer != null)
            {
                // Pauses the device's current project while the settings are open; OnHide sends
                // the matching resume.
                var req = new REQ_cmd_req_bt_running_state(mPlayer.Mac, RUNNING_STATE.PAUSE);
                req.Send();
            }

            // Starts with the normal dimmed backdrop. The waiting overlay appears only after
            // confirming.
            GameObjectTool.SetActiveSelf(this.mBgDark, true);
            GameObjectTool.SetActiveSelf(this.mDarkBg, false);
        }

        public override void OnHide()
        {
            base.OnHide();
            // Stops the dot animation that OnSure may have started.
            GlobalFunction.GTimer.RemoveUpdateHandler(this.OnUpdate);

            if (this.mPlayer != null)
            {
                var req = new REQ_cmd_req_bt_running_state(mPlayer.Mac, RUNNING_STATE.RESUME);
                req.Send();
            }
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
        /// 眼部编辑结束
        /// </summary>
        /// <param name="arg0"></param>
        private void OnEyeDistanceInputEndEdit(string arg0)
        {
            // Unparsable text falls back to the current value, so the field is rewritten with that
            // value instead of being left invalid.
            if (!int.TryParse(arg0, out int num))
            {
                num = this.EyeDistance;
            }

            // Clamps to 52..76; for example, 90 becomes 76.
            if (num < 52)
            {
                num = 52;
            }

            if (num > 76)
            {
                num = 76;
            }

            this.SyncEyeDistance(num);
        }

        /// <summary>
        /// 下颚编辑结束
        /// </summary>
        /// <param name="arg0"></param>
        private void OnJawDistanceInputEndEdit(string arg0)
        {
            // Unparsable text falls back to the current jaw value; after that the value is clamped
            // to 84..123.
            if (!float.TryParse(arg0, out float num))
            {
                num = this.JawDistance;
            }

            if (num < 84f)
            {
                num = 84f;
            }

            if (num > 123f)
            {
                num = 123f;
            }

            // Snaps up to the next half-millimetre step: 100.2 has remainder 0.2 and becomes
            // 100.5, while 100.5 is kept. The clamp runs first and both limits lie on the grid, so
            // the result stays in range.
            var mod = num % 0.5f;
            if (mod != 0)
            {
                num = num - mod + 0.5f;
            }
            
            this.SyncJawDistance(num);
        }

        /// <summary>
        /// 眼部编辑中
        /// </summary>
        /// <param name="arg0"></param>
        private void OnEyeDistanceSliderChanged(float arg0)
        {
            // Maps slider position 0..1 onto 52..76 mm and rounds any fraction up: position 0.5
            // gives 64, and 0.51 gives 64.24, which becomes 65.
            var val = arg0 * 24f + 52f;

            var mod = val % 1f;
            if (mod != 0)
            {
                val = val - mod + 1f;
            }
            
            this.SyncEyeDistance((int)val);
        }
        
        /// <summary>
        /// 下颚编辑中
        /// </summary>
        /// <param name="arg0"></param>
        private void OnJawDistanceSliderChanged(float arg0)
        {
            // Maps slider position 0..1 onto 84..123 mm and snaps up to half millimetres: position
            // 0.3 gives 95.7, the remainder is 0.2, and the result is 96.
            var val = arg0 * 39f + 84f;

            var mod = val % 0.5f;
            if (mod != 0)
            {
                val = val - mod + 0.5f;
            }
            
            this.SyncJawDistance(val);
        }

        /// <summary>
        /// The one place that stores the eye value and writes it to the field, the handle label and
        /// the slider. The slider position is the inverse of the mapping in
        /// OnEyeDistanceSliderChanged, so 64 gives 0.5.
        /// </summary>
        private void SyncEyeDistance(int num)
        {
            this.EyeDistance = num;
            this.EyeDistanceInput.text = num.ToString();
            this.EyeDistanceSText.text = num + "mm";
            this.EyeDistanceSlider.value = (num - 52) / 24f;
        }

        /// <summary>
        /// Does the same for the jaw value; 103.5 gives slider position 0.5.
        /// </summary>
        private void SyncJawDistance(float num)
        {
            this.JawDistance = num;
            this.JawDistanceInput.text = num.ToString();
            this.JawDistanceSText.text = num + "mm";
            this.JawDistanceSlider.value = (num - 84f) / 39f;
        }

        private void OnClose()
        {
            // Shared by the cancel and close buttons. Nothing is sent, so edits made here are
            // dropped.
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.DestroyPanel(this);
        }

        private void OnSure()
        {
            SourceManager.Instance.PlayButtonAudio();
            
            // Swaps the backdrop for the waiting overlay and starts the pulsing dots, which keep
            // cycling until OnHide removes the update handler.
            GameObjectTool.SetActiveSelf(this.mBgDark, false);
            GameObjectTool.SetActiveSelf(this.mDarkBg, true);
            GameObjectTool.SetText(this.mTipText, "瞳距/下颚支撑架参数同步中,当前项目暂停");
            GlobalFunction.GTimer.AddUpdateHandler(this.OnUpdate);

            // Turns the values back into the step counts read in OnShow: 100.5 mm gives jaw 33,
            // and 60 mm gives eye 8.
            var jaw = (uint)((this.JawDistance - 84f) / 0.5f);
            var eye = (uint)(this.EyeDistance - 52);
            
            // Without a player nothing is sent, but the overlay is still shown.
            if (this.mPlayer != null)
            {
                var pkg = new REQ_cmd_peoplechangejp_req(mPlayer.Pid, jaw, eye);
                pkg.Send();
            }
        }

        private bool OnUpdate(float delTime)
        {
            // Adds frame time and compares it with a threshold that rises by 0.18 each step, so
            // sizes change at 0.18, 0.36, 0.54 seconds and so on.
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
            // and 15 from left to right, and index 1 gives 21, 15 and 30. The largest size
            // therefore steps leftward, wrapping from the left dot to the right one.
            this.mBallLeft.sizeDelta = this.SIZE_LIST[this.mIndex % 3];
            this.mBallCenter.sizeDelta = this.SIZE_LIST[(this.mIndex + 1) % 3];
            this.mBallRight.sizeDelta = this.SIZE_LIST[(this.mIndex + 2) % 3];
        }
    }
}
