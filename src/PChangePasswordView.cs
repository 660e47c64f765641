/*
 * Collects the old password, the new one and its repeat, then sends a password-update request.
 * OnConfirmBt runs three checks in order: the old password against the cached
 * UserManager.Password, the new one against a pattern of 6 to 15 characters, and the repeat
 * against the new one. The first failed check opens a tip and stops. A sent request leaves the
 * panel open until PChangePasswordLogic handles the reply.
 */
using LitJson;
using MyopiaControl.Scripts;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class PChangePasswordView : BasePanelAdapter
    {
        #region 成员
        public static string PanelName { get { return "PANEL_PCHANGEPASSWORD_VIEW"; } }
        private GameObject PChangePasswordGo;
        // 原密码
        public InputField OriginalPasswordInput;
        //新密码
        public InputField NewPasswordInput;
        //确认新密码
        public InputField ConfirmPasswordInput;
        //确认
        private Button ConfirmBt;
        //返回
        private Button BackBt;
        #endregion
        public PChangePasswordView()
        {
            panelType = EPanelType.Content;
            this.panelLevel = 1;
            SetPanelPrefabPath("UI/PresonUI/PChangePasswordPanel");
        }

        public override void Init()
        {
            base.Init();
            // The three inputs and the confirm button are found under PChangePasswordGo, while the
            // back button sits under TitleImg on Root.
            PChangePasswordGo = GameObjectTool.FindChildObj(Root, "PChangePasswordGo");
            OriginalPasswordInput = GameObjectTool.GetChildUIScript<InputField>(PChangePasswordGo, "OriginalPasswordInput");
            NewPasswordInput = GameObjectTool.GetChildUIScript<InputField>(PChangePasswordGo, "NewPasswordInput");
            ConfirmPasswordInput = GameObjectTool.GetChildUIScript<InputField>(PChangePasswordGo, "ConfirmPasswordInput");
            ConfirmBt = GameObjectTool.GetChildUIScript<Button>(PChangePasswordGo, "ConfirmBt");
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
        }

        public override void InitEvent()
        {
            base.InitEvent();
            ConfirmBt.onClick.AddListener(OnConfirmBt);
            BackBt.onClick.AddListener(OnBackBt);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Clearing on every show means a reopened panel never shows passwords typed earlier.
            InputEmpty();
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

        #region 点击事件

        /// <summary>
        /// 点击确认
        /// </summary>
        private void OnConfirmBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            string originalPassword = OriginalPasswordInput.text;
            string newPassword = NewPasswordInput.text;
            string confirmPassword = ConfirmPasswordInput.text;
            // The {6,15} quantifier between ^ and $ bounds the whole password: "abc123" (6
            // characters) passes, while "abc12" (5) or any 16-character string fails.
            Regex rg = new Regex(@"^([a-zA-Z]|[\d{8,15}]|[!@#$%^&*.]){6,15}$");
            // This local check runs before any request is made; the server's own wrong-password
            // reply is handled separately in PChangePasswordLogic.
            if (originalPassword != UserManager.Password)
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "原密码不正确", "确认", () =>
                 {

                 });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                return;
            }
            if (!rg.IsMatch(newPassword))
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "请输入不少于6个字符的密码", "确认", () =>
                 {

                 });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                return;
            }

            if (confirmPassword != newPassword)
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "确认密码与新密码不一致", "确认", () =>
                 {

                 });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                return;
            }

            // The new password is passed first and the original second.
            REQ_cmd_updateuserpwd_req updateuserpwd = new REQ_cmd_updateuserpwd_req(newPassword, originalPassword);
            updateuserpwd.Send();
        }

        public void InputEmpty()
        {
            OriginalPasswordInput.text = string.Empty;
            NewPasswordInput.text = string.Empty;
            ConfirmPasswordInput.text = string.Empty;
        }

        /// <summary>
        /// 点击返回
        /// </summary>
        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this);
            // Back sends nothing and goes straight to the person main panel.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PERSONMIAN_OPEN", null);
        }

        #endregion
    }
}
