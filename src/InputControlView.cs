/*
 * Lets the user choose voice control, keyboard control or both, and saves the choice to the
 * server. Every show fills the toggles from UserManager's Voicecontrol and Keyboardcontrol flags.
 * A change to either toggle is checked so that at least one stays on. When both are off, a tip
 * dialog opens, and its confirm callback reloads the saved flags. Confirm sends a change request
 * only when a flag differs, while back and cancel close the panel without saving.
 */
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class InputControlView : BasePanelAdapter
    {
        public Button BackBt;
        private Toggle mVoiceToggle;
        private Toggle mKeyboardToggle;
        private Button mSureButton;
        private Button mCancelButton;

        public static string PanelName
        {
            get { return "PANEL_INPUTCONTROL_VIEW"; }
        }

        public InputControlView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/PresonUI/InputSettingPanel");
        }

        public override void Init()
        {
            // InitEvent adds listeners to these fields, so it depends on Init having run first.
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "CloseButton");
            mVoiceToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "VoiceToggle");
            mKeyboardToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "KeyboardToggle");
            mSureButton = GameObjectTool.GetChildUIScript<Button>(Root, "SureButton");
            mCancelButton = GameObjectTool.GetChildUIScript<Button>(Root, "CancelButton");
        }

        public override void InitEvent()
        {
            base.InitEvent();

            BackBt.onClick.AddListener(OnBackBt);
            mSureButton.onClick.AddListener(OnSureBt);
            mCancelButton.onClick.AddListener(OnCancelBt);

            mVoiceToggle.onValueChanged.AddListener(OnChangeToggle);
            mKeyboardToggle.onValueChanged.AddListener(OnChangeToggle);
        }

        /// <summary>
        /// Both toggles share this handler, so the bool argument is ignored and both current isOn
        /// values are read instead. When both are off, the tip's callback calls RefreshToggle,
        /// which puts both toggles back to the saved flags and so also throws away any other
        /// unsaved change.
        /// </summary>
        private void OnChangeToggle(bool arg0)
        {
            if (!mVoiceToggle.isOn && !mKeyboardToggle.isOn)
            {
                TipPanelParam tipPanelParam = TipPanelParam.Get().Init("提示", "请至少选择一种交互控制方式", "确定", () => { RefreshToggle(); });
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, tipPanelParam);
            }
        }

        public override void OnShow()
        {
            base.OnShow();
            RefreshToggle();
        }

        public override void OnBack()
        {
            base.OnBack();
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        private void RefreshToggle()
        {
            Logger.Log("InputControlView RefreshToggle UserManager.Voicecontrol:"+UserManager.Voicecontrol+",UserManager.Keyboardcontrol:"+ UserManager.Keyboardcontrol);
            // A flag counts as on only when it equals 1; any other value leaves the toggle off.
            // Setting isOn to a new value raises onValueChanged, so this can re-enter
            // OnChangeToggle.
            mVoiceToggle.isOn = UserManager.Voicecontrol == 1;
            mKeyboardToggle.isOn = UserManager.Keyboardcontrol == 1;

        }
        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Back and cancel both destroy the panel rather than hide it, and unsaved toggle
            // states are thrown away.
            UIPanelManager.DestroyPanel(this);
        }


        private void OnSureBt()
        {
            SourceManager.Instance.PlayButtonAudio();

            if (!mVoiceToggle.isOn && !mKeyboardToggle.isOn)
            {
                TipPanelParam tipPanelParam = TipPanelParam.Get().Init("提示", "请至少选择一种交互控制方式", "确定", () => { RefreshToggle(); });
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, tipPanelParam);
            }

            // Example: saved voice 1 and keyboard 0; the user turns keyboard on, giving newVoice 1
            // and newKeyboard 1, so the request is sent. With no difference the method returns
            // early and the panel stays open.
            uint oldVoice = UserManager.Voicecontrol;
            uint oldKeyboard = UserManager.Keyboardcontrol;
            uint newVoice = mVoiceToggle.isOn ? 1u : 0u;
            uint newKeyboard = mKeyboardToggle.isOn ? 1u : 0u;

            Logger.Log($"voicecontrol:{oldVoice},new_voicecontrol:{newVoice},keyboardcontrol:{oldKeyboard},new_keyboardcontrol:{newKeyboard}");
            if (oldVoice == newVoice && oldKeyboard == newKeyboard)
            {
                Logger.Log("没有什么变化，这里不请求服务器了");
                return;
            }
          
            // The panel is destroyed right after sending, without waiting for a server reply, and
            // UserManager is not updated here.
            new REQ_cmd_peoplechangecontrol_req(newVoice, newKeyboard).Send();
            UIPanelManager.DestroyPanel(this);

        }

        private void OnCancelBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.DestroyPanel(this);
        }
    }
}
