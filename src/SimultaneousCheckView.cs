/*
 * Shows a simultaneous-perception check in which the answer is picked with one of four toggles and
 * sent to the connected device as a direction code. SysGameInfo loads the sys data, clears the
 * toggles and relabels them for the current step. Step 0 asks how many objects are seen, and step
 * 1 asks where the blue light sits relative to the red one. OnToggle turns whichever toggle is on
 * into UP, DOWN, LEFT or RIGHT and sends it as a recognition result. OnShow refreshes through
 * SysGameInfo, and OnHide removes events.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class SimultaneousCheckView : TrainningTypeBaseView
    {
        public SimultaneousCheckView() { SetPanelPrefabPath("UI/M_Prefabs/CheckSimultaneousItem"); }
        private Toggle mTwoToggle;
        private Text mTwoToggleText;
        private Toggle mThreeToggle;
        private Text mThreeToggleText;
        private Toggle mFourToggle;
        private Text mFourToggleText;
        private Toggle mFiveToggle;
        private Text mFiveToggleText;

        private Text mTipText;
        private RectTransform mDownBg;
        private Button spreadBt;
        private SubGameSimultaneousCheckSaveData mCheckSaveParam;

        public override void Init()
        {
            base.Init();
            mTipText = GameObjectTool.GetChildUIScript<Text>(Root, "DownItem/Text");
            mDownBg = GameObjectTool.GetChildUIScript<RectTransform>(Root, "DownItem");
            mTwoToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "DownItem/Toggles/TwoToggle");
            mTwoToggleText = GameObjectTool.GetChildUIScript<Text>(Root, "DownItem/Toggles/TwoToggle/Label");
            mThreeToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "DownItem/Toggles/ThreeToggle");
            mThreeToggleText = GameObjectTool.GetChildUIScript<Text>(Root, "DownItem/Toggles/ThreeToggle/Label");
            mFourToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "DownItem/Toggles/FourToggle");
            mFourToggleText = GameObjectTool.GetChildUIScript<Text>(Root, "DownItem/Toggles/FourToggle/Label");
            mFiveToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "DownItem/Toggles/FiveToggle");
            mFiveToggleText = GameObjectTool.GetChildUIScript<Text>(Root, "DownItem/Toggles/FiveToggle/Label");
            spreadBt = GameObjectTool.GetChildUIScript<Button>(Root, "spreadBt");
        }

        public override void InitEvent()
        {
            base.InitEvent();
            mTwoToggle.onValueChanged.AddListener(OnToggle);
            mThreeToggle.onValueChanged.AddListener(OnToggle);
            mFourToggle.onValueChanged.AddListener(OnToggle);
            mFiveToggle.onValueChanged.AddListener(OnToggle);
            spreadBt.onClick.AddListener(OnSpread);
        }

        void OnSpread()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_GAMEITEM_OPEN", ConnectedDeviceData);
        }

        private void OnToggle(bool arg0)
        {
            // Events carrying false come from a toggle turning off, including the reset in
            // SysGameInfo. As a result, only a toggle turning on sends a result.
            if (!arg0)
            {
                Logger.Log($"OnToggle arg0:{arg0} return");
                return;
            }
            // Toggles are checked in the order two, three, four, five, and the first one that is
            // on decides. LEFT stays when none is on.
            E_SIGN_DIR reslut = E_SIGN_DIR.LEFT;

            // 两个
            if (mTwoToggle.isOn)
            {
                reslut = E_SIGN_DIR.UP;
            }
            // 三个
            else if (mThreeToggle.isOn)
            {
                reslut = E_SIGN_DIR.DOWN;
            }
            // 四个
            else if (mFourToggle.isOn)
            {
                reslut = E_SIGN_DIR.LEFT;
            }
            // 五个
            else if (mFiveToggle.isOn)
            {
                reslut = E_SIGN_DIR.RIGHT;
            }

            // The enum value is cast to ushort for the request. For example, the four-objects
            // toggle sends LEFT.
            REQ_cmd_req_bt_A_recognition_result req = new REQ_cmd_req_bt_A_recognition_result(ConnectedDeviceData.Mac, (ushort)reslut);
            req.Send();
        }

        public override void SetParams<T>(T @params)
        {
            base.SetParams(@params);
        }

        public override void OnShow()
        {
            base.OnShow();
            SysGameInfo();
        }
        public override void OnHide()
        {
            base.OnHide();
            RemoveEvent();
        }

        SubGameSysSimultaneousCheckData mSysData;
        public override void SysGameInfo()
        {
            mSysData = ConnectedDeviceData.SysData as SubGameSysSimultaneousCheckData;
            if (mSysData == null) return;
            base.SysGameInfo();
            // Clears every toggle before relabelling. Any change this makes raises events with
            // false only, which OnToggle ignores, so nothing is sent.
            mTwoToggle.isOn = mThreeToggle.isOn = mFourToggle.isOn = mFiveToggle.isOn = false;
            // Each label pairs an answer with the direction word to say, in brackets. Steps other
            // than 0 and 1 keep whatever texts were set before.
            if (mSysData.Step == 0)
            {
                GameObjectTool.SetText(mTipText, "温馨提示:用语音说出括号内的文字，例如看到两个物体回答“向上”，或者您把看到的个数告诉医生");
                GameObjectTool.SetText(mTwoToggleText, "两个(向上)");
                GameObjectTool.SetText(mThreeToggleText, "三个(向下)");
                GameObjectTool.SetText(mFourToggleText, "四个(向左)");
                GameObjectTool.SetText(mFiveToggleText, "五个(向右)");
            }
            else if (mSysData.Step == 1)
            {
                // In step 1, the same four toggles and directions stand for where the blue light
                // sits relative to the red one.
                GameObjectTool.SetText(mTipText, "温馨提示:用语音说出括号内的文字，例如看到蓝灯在红灯左侧则回答“向上”，或者您把看到的方位告诉医生");
                GameObjectTool.SetText(mTwoToggleText, "蓝灯在红灯左侧(向上)");
                GameObjectTool.SetText(mThreeToggleText, "蓝灯在红灯右侧(向下)");
                GameObjectTool.SetText(mFourToggleText, "蓝灯在红灯上方(向左)");
                GameObjectTool.SetText(mFiveToggleText, "蓝灯在红灯下方(向右)");
            }
        }
    }
}
