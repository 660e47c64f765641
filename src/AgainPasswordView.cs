/*
 * Shows the new-password panel, loaded from a prefab. Init finds the back button, the confirm
 * button and the two input fields by their child paths under Root, and InitEvent wires the
 * buttons. OnShow empties both fields each time the panel appears. Confirm checks the new password
 * against a pattern, then checks that it equals the confirmation. A tip panel opens for either
 * failure; otherwise a change-password request is sent, and AgainPasswordLogic handles the success
 * reply. Back hides this panel and opens the password panel.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using MyopiaControl.Scripts;

namespace MyopiaControl.Scripts
{
    public class AgainPasswordView : BasePanelAdapter
    {
        AgainPasswordLogic mAgainPasswordLogic;
        public static string PanelName
        {
            get { return "PANEL_AGAINPASSWORD_VIEW"; }
        }
        public Button BackBt;
        public InputField NewPasswordInput;
        public InputField ConfirmPasswordInput;
        public Button ConfirmBt;

        public AgainPasswordView()
        {
            // Panel type, level and prefab path are set here, before Init runs, and are then read
            // from the base class.
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/Login/AgainPasswordPanel");
        }


        public override void Init()
        {
            // These child paths must match the hierarchy in the prefab at the path set in the
            // constructor.
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
            ConfirmBt = GameObjectTool.GetChildUIScript<Button>(Root, "AgainPasswordGO/ConfirmBt");
            NewPasswordInput=GameObjectTool.GetChildUIScript<InputField>(Root, "AgainPasswordGO/NewPasswordInput");
            ConfirmPasswordInput=GameObjectTool.GetChildUIScript<InputField>(Root, "AgainPasswordGO/ConfirmPasswordInput");
        }

        public override void InitEvent()
        {
            base.InitEvent();
            BackBt.onClick.AddListener(OnBackBt);
            ConfirmBt.onClick.AddListener(OnConfirmBt);
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnShow()
        {
            base.OnShow();
            // Clearing both fields on every show keeps earlier input from appearing when the panel
            // is opened again.
            NewPasswordInput.text = string.Empty;
            ConfirmPasswordInput.text = string.Empty;
        }
        public override void OnDestroy()
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PASSWORD_VIEW_OPEN", null);
        }
        void OnConfirmBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            string value = NewPasswordInput.text;
            string value_r = ConfirmPasswordInput.text;
            // The whole string must be 6 to 15 characters long. Each character must be a letter, a
            // character in the bracketed class that includes digits, or one of the listed symbols.
            // For example, "abc12" is 5 characters and fails, so the length tip opens, while
            // "abc123!" is 7 characters and passes.
            Regex regex = new Regex("^([a-zA-Z]|[\\d{8,15}]|[!@#$%^&*.]){6,15}$");
            if (!regex.IsMatch(value))
            {
                string content = "请输入不少于6个字符的密码";
                var param = TipPanelParam.Get().Init("提示", content, "确认", () =>
                {
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
            }
            else if (value_r != value)
            {
                string content = "确认密码与新密码不一致";
                var param = TipPanelParam.Get().Init("提示", content, "确认", () =>
                {
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
            }
            else
            {
                // Only the new value is sent, since the confirmation equals it by this point.
                new REQ_cmd_changepwd_req(value).Send();
            }
        }
        private void OnUpdatePwdSuc(Resp obj)
        {
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_SUCCSEPASSWORD_VIEW_OPEN", null);
        }
        private void OnUpdatePwdErr(Resp obj)
        {
        }
    }
}
