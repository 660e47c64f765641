/*
 * Runs the new-phone-number form: the user enters a number, asks the server for a verification
 * code, types the code back and confirms. OnFindCodeBt checks the number, stores it in mCodePhone
 * and starts a 60-second cooldown. PChangeNewPhoneLogic later passes the server's code to
 * SetTelphoneCode. OnConfirmBt sends the update request only when both the typed code and the
 * current number match what was stored. Update turns the cooldown into the button label and sprite
 * each frame.
 */
using LitJson;
using MyopiaControl.Scripts;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class PChangeNewPhoneView : BasePanelAdapter
    {
        #region 成员

        public static string PanelName { get { return "PANEL_PCHANGENEWPHONE_VIEW"; } }

        //验证码结算时间
        float mFindCodeCd;
        //验证码
        string Code;
        //获取验证码的手机号
        string mCodePhone;

        public InputField TelephoneInput;
        public InputField CodeInput;
        private Button ConfirmBt;
        private Button FindCodeBt;
        private Text FindCodeBtTx;
        //返回
        private Button BackBt;
        #endregion
        public PChangeNewPhoneView()
        {
            panelType = EPanelType.Content;
            this.panelLevel = 1;
            SetPanelPrefabPath("UI/PresonUI/PChangeNewPhonePanel");
        }

        public override void Init()
        {
            TelephoneInput = GameObjectTool.GetChildUIScript<InputField>(Root, "PChangePhoneGo/TelephoneInput");
            CodeInput = GameObjectTool.GetChildUIScript<InputField>(Root, "PChangePhoneGo/CodeInput");
            ConfirmBt = GameObjectTool.GetChildUIScript<Button>(Root, "PChangePhoneGo/ConfirmBt");
            FindCodeBt = GameObjectTool.GetChildUIScript<Button>(Root, "PChangePhoneGo/FindCodeBt");
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
            FindCodeBtTx = GameObjectTool.GetChildUIScript<Text>(Root, "PChangePhoneGo/FindCodeBt/Text");
            mFindCodeCd = 0;
        }

        public override void InitEvent()
        {
            base.InitEvent();
            ConfirmBt.onClick.AddListener(OnConfirmBt);
            FindCodeBt.onClick.AddListener(OnFindCodeBt);
            BackBt.onClick.AddListener(OnBackBt);
        }

        public override bool Update()
        {
            if (mFindCodeCd >= 0)
            {
                // While the cooldown runs, the label shows the whole seconds left. For example,
                // after a request sets 60 and a 0.02 s frame passes, 59.98 floors to 59 and the
                // label reads 重新发送(59).
                mFindCodeCd -= Time.deltaTime;
                // The text check makes the sprite load only once, on the first countdown frame,
                // instead of on every frame.
                if (FindCodeBtTx.text == "获取验证码")
                {
                    FindCodeBt.gameObject.GetComponent<Image>().sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Common/anniu_weidianliang", "png"));
                }
                GameObjectTool.SetText(FindCodeBtTx, string.Format("重新发送({0})", Mathf.FloorToInt(mFindCodeCd)));
            }
            else if (FindCodeBtTx.text != "获取验证码")
            {
                // When the cooldown has dropped below zero, the sprite and label are restored
                // once; the text check in the else-if keeps this from reloading on every frame.
                FindCodeBt.gameObject.GetComponent<Image>().sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Common/anniu", "png"));
                GameObjectTool.SetText(FindCodeBtTx, "获取验证码");
            }

            return true;
        }

        public override void OnShow()
        {
            base.OnShow();
            // Only the input fields are cleared on each show. The stored Code and mCodePhone stay,
            // so a code fetched earlier still passes if the same number and code are typed again.
            TelephoneInput.text = string.Empty;
            CodeInput.text = string.Empty;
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
            string telPhone = TelephoneInput.text;
            //验证码是否一样
            if (CodeInput.text != Code || telPhone != mCodePhone)
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "请输正确的验证码", "确认", () =>
                 {
                 });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                return;
            }

            // The panel stays open here; PChangeNewPhoneLogic hides it only when the server's
            // success reply arrives.
            REQ_cmd_updateusertel_req updateusertel = new REQ_cmd_updateusertel_req(telPhone);
            updateusertel.Send();
        }


        /// <summary>
        /// 点击返回
        /// </summary>
        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PCHANGEPHONE_OPEN", null);
        }

        private void OnFindCodeBt()
        {
            // Clicks during the cooldown return at once, without the button sound.
            if (mFindCodeCd > 0)
            {
                return;
            }
            SourceManager.Instance.PlayButtonAudio();
            string oldPhone = UserManager.Telphone;
            string telPhone = TelephoneInput.text;
            if (!Tool.CheckPhoneIsAble(telPhone))
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "请输入正确的手机号码", "确认", () =>
                 {

                 });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                return;
            }
            if (telPhone == oldPhone)
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "请输入不同的手机号码", "确认", () =>
                 {

                 });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                return;
            }
            // The cooldown and mCodePhone are set before the request is sent, so the button locks
            // even if no code reply ever comes back.
            mFindCodeCd = 60f;
            mCodePhone = telPhone;
            REQ_cmd_telphonecode_req req = new REQ_cmd_telphonecode_req(telPhone);
            req.Send();
        }

        internal void SetTelphoneCode(Model_cmd_telphonecode_suc model)
        {
            Code = model.code;
        }
        #endregion
    }
}
