/*
 * Runs the account registration panel, which takes an account name, nickname, password, phone
 * number and SMS code. The find-code button connects to the server; on success the phone is
 * checked, a 60-second cooldown starts, the phone is remembered in mCodePhone and a code request
 * is sent. RegisterLogic passes the reply to SetTelphoneCode, which stores it in Code.
 * OnRegisterBt checks each field with regular expressions, requires both the code and the phone to
 * match what was requested, then sends REQ_cmd_register_req; RegisterLogic handles the success or
 * error reply.
 */
using MyopiaControl.Scripts;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class RegisterView : BasePanelAdapter
    {
        public static string PanelName { get { return "PANEL_REGISTER_VIEW"; } }
        /// <summary>
        /// Seconds left before another code request may be sent; Update lowers it every frame, and
        /// it goes negative once idle.
        /// </summary>
        float mFindCodeCd = 0;
        /// <summary>
        /// Code is null until SetTelphoneCode runs, and mCodePhone is set when a code is requested;
        /// OnRegisterBt needs both to match the inputs.
        /// </summary>
        string Code;
        //获取验证码的手机号
        string mCodePhone;
        public RegisterView()
        {

            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/Login/RegisterPanel");
        }
        #region 组件
        //返回
        public Button BackBt;
        //账号输入框
        public InputField RegisterInput;
        //昵称输入框
        public InputField NickNameInput;
        //密码输入框
        public InputField PasswordInput;
        //手机号输入框
        public InputField TelephoneInput;
        //验证码输入框
        public InputField CodeInput;
        //获取验证码
        public Button FindCodeBt;
        //获取验证码的文本
        Text FindCodeBtTx;
        //注册
        public Button RegisterBt;
        //注册变成登陆
        public Text UserChangeTx;


        #endregion

        /// <summary>
        /// Every lookup is a path under Root into the "RegisterGO" child, so renaming prefab
        /// children breaks these bindings.
        /// </summary>
        public override void Init()
        {
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
            RegisterBt = GameObjectTool.GetChildUIScript<Button>(Root, "RegisterGO/RegisterBt");
            FindCodeBt = GameObjectTool.GetChildUIScript<Button>(Root, "RegisterGO/FindCodeBt");
            RegisterInput = GameObjectTool.GetChildUIScript<InputField>(Root, "RegisterGO/RegisterInput");
            NickNameInput = GameObjectTool.GetChildUIScript<InputField>(Root, "RegisterGO/NickNameInput");
            PasswordInput = GameObjectTool.GetChildUIScript<InputField>(Root, "RegisterGO/PasswordInput");
            TelephoneInput = GameObjectTool.GetChildUIScript<InputField>(Root, "RegisterGO/TelephoneInput");
            CodeInput = GameObjectTool.GetChildUIScript<InputField>(Root, "RegisterGO/CodeInput");
            UserChangeTx = GameObjectTool.GetChildUIScript<Text>(Root, "RegisterGO/UserChangeTx");
            FindCodeBtTx = GameObjectTool.GetChildUIScript<Text>(FindCodeBt.gameObject, "Text");

        }

        public override void InitEvent()
        {
            base.InitEvent();
            BackBt.onClick.AddListener(OnBackBt);
            RegisterBt.onClick.AddListener(OnRegisterBt);
            FindCodeBt.onClick.AddListener(OnFindCodeBt);


        }

        /// <summary>
        /// Every field is cleared each time the panel is shown, but Code and mCodePhone are kept.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            RegisterInput.text = string.Empty;
            NickNameInput.text = string.Empty;
            PasswordInput.text = string.Empty;
            TelephoneInput.text = string.Empty;
            CodeInput.text = string.Empty;
        }

        /// <summary>
        /// Counts down and shows whole seconds, for example 45.3 shows 45. The dimmed sprite is
        /// loaded on the first frame, while the caption still reads the idle text; below zero the
        /// caption and normal sprite are restored once.
        /// </summary>
        public override bool Update()
        {
            if (mFindCodeCd >= 0)
            {
                mFindCodeCd -= Time.deltaTime;
                if (FindCodeBtTx.text == "获取验证码")
                {
                    FindCodeBt.gameObject.GetComponent<Image>().sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Common/anniu_weidianliang", "png"));
                }
                GameObjectTool.SetText(FindCodeBtTx, string.Format("重新发送({0})", Mathf.FloorToInt(mFindCodeCd)));
            }
            else
            {
                if (FindCodeBtTx.text != "获取验证码")
                {
                    FindCodeBt.gameObject.GetComponent<Image>().sprite= ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Common/anniu", "png"));
                    GameObjectTool.SetText(FindCodeBtTx, "获取验证码");
                }
            }
            return true;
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


        #region 按键触发事件

        void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOGIN_VIEW_OPEN", null);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: an account name is present and
        /// matches nickre, a nickname is present, the password matches pwdre, and the code and
        /// phone match the last request.
        /// </summary>
        void OnRegisterBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            string account = RegisterInput.text;
            string nicknameStr = NickNameInput.text;
            string passwordStr = PasswordInput.text;
            string telephonestr = TelephoneInput.text;
            string CodeStr = CodeInput.text;
            // The account must start with a letter followed by 6 to 15 characters from the class,
            // so 7 to 16 in all: "abc1234" passes and "abc123" fails. Inside the class, "+-=" is a
            // range from '+' to '=', which also admits characters such as '/', ':', ';' and '<'.
            Regex nickre = new Regex(@"^[a-zA-Z][a-zA-Z\d!@#$%^&*.,_+-=]{6,15}$", RegexOptions.None);
            // The whole password must be 6 to 15 characters, each a letter, a digit, one of '{',
            // ',', '}', or one of !@#$%^&*. characters: "abc123" passes, "abc12" fails, and any
            // space fails.
            Regex pwdre = new Regex(@"^([a-zA-Z]|[\d{8,15}]|[!@#$%^&*.]){6,15}$", RegexOptions.None);
            if (account == string.Empty)
            {
                TipPanelParam tipPanelParam0 = TipPanelParam.Get().Init("提示", "请输入账户名", "确认", delegate ()
                {
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tipPanelParam0);
                return;
            }
            if (!nickre.IsMatch(account))
            {
                TipPanelParam tipPanelParam0 = TipPanelParam.Get().Init("提示", "请输入字母加数字组合的账户名,以字母开头，不少于6个字符", "确认", delegate ()
                {
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tipPanelParam0);
                return;
            }
            if (nicknameStr == string.Empty)
            {
                TipPanelParam tipPanelParam0 = TipPanelParam.Get().Init("提示", "请输入昵称", "确认", delegate ()
                {
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tipPanelParam0);
                return;
            }
            if (!pwdre.IsMatch(passwordStr))
            {
                TipPanelParam tipPanelParam0 = TipPanelParam.Get().Init("提示", "请输入不少于6个字符的密码", "确认", delegate ()
                {
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tipPanelParam0);
                return;
            }

            // An InputField's text is never null, so this fails until a code has arrived. It also
            // fails if the phone was edited after the code request, because the code is tied to
            // mCodePhone.
            if (CodeStr != Code || telephonestr != mCodePhone)
            {
                TipPanelParam tipPanelParam0 = TipPanelParam.Get().Init("提示", "请输正确的验证码", "确认", delegate ()
                {
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tipPanelParam0);
                return;
            }
            // The verification code is checked only here on the client; the request carries the
            // account, nickname, password and phone.
            new REQ_cmd_register_req(account, nicknameStr, passwordStr, telephonestr).Send();
        }

        void OnFindCodeBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            NetSocketHelper.GetInstance().Connect(VersionCtr.Instance.LocalVersionConfig.Config.Host, VersionCtr.Instance.LocalVersionConfig.Config.Port,
                OnConnectRegister, OnConnectFailed);
        }

        //连接成功
        void OnConnectRegister()
        {
            // A running cooldown makes this return silently, so presses within 60 seconds do not
            // send a second request.
            if (mFindCodeCd > 0)
            {
                return;
            }
            bool IsAble = Tool.CheckPhoneIsAble(TelephoneInput.text);
            if (!IsAble)
            {
                TipPanelParam tipPanelParam0 = TipPanelParam.Get().Init("提示", "请输入正确的手机号码", "确认", delegate ()
                {
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tipPanelParam0);
                return;
            }
            mFindCodeCd = 60;
            // The phone is recorded before the request goes out, so OnRegisterBt can later reject
            // a code used with a different number.
            mCodePhone = TelephoneInput.text;
            new REQ_cmd_newtelphonecode_req(TelephoneInput.text).Send();

        }
        /// <summary>
        /// There is no failure count: each failure, including one after a retry, shows the retry
        /// dialog, and confirming it reconnects with the same callbacks.
        /// </summary>
        void OnConnectFailed()
        {
            TipPanelParam retryPanelParam = TipPanelParam.Get().Init("网络异常", "网络连接异常，请检查网络，并尝试再次连接",
                "确认", TryConnectAgain);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", retryPanelParam);
        }
        void TryConnectAgain()
        {
            NetSocketHelper.GetInstance().Connect(VersionCtr.Instance.LocalVersionConfig.Config.Host, VersionCtr.Instance.LocalVersionConfig.Config.Port,
                OnConnectRegister, OnConnectFailed);
        }

        #endregion
        //接收短信验证码
        internal void SetTelphoneCode(Model_cmd_newtelphonecode_suc model)
        {
            // Called by RegisterLogic on cmd_newtelphonecode_suc; a newer reply overwrites the
            // earlier code.
            Code = model.code;
        }
    }
}
