/*
 * Runs the forgot-password panel: the user enters a phone number, requests a verification code,
 * types it back and moves on to the next panel. The find-code button opens a socket connection
 * whose success callback checks the phone, starts a 60-second cooldown and sends the code request.
 * PasswordLogic later passes the server reply to SetTelphoneCode, which stores the code and user
 * id. Update counts the cooldown down each frame and swaps the button's caption and sprite, and
 * OnLastBt compares the typed code with the stored one before dispatching
 * PANEL_AGAINPASSWORD_VIEW_OPEN with the user id.
 */
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
public class PasswordView : BasePanelAdapter
    {
        public static string PanelName
        {
            get { return "PANEL_PASSWORD_VIEW"; }
        }
        public PasswordView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/Login/PasswordPanel");
        }

        /// <summary>
        /// The cooldown and the stored code are reset before the widgets are bound, so a fresh
        /// panel needs a new code request.
        /// </summary>
        public override void Init()
        {
            mFindCodeCd = 0;
            mCode = string.Empty;
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
            LastBt = GameObjectTool.GetChildUIScript<Button>(Root, "PasswordGo/LastBt");
            FindCodeBt = GameObjectTool.GetChildUIScript<Button>(Root, "PasswordGo/FindCodeBt");
            TelephoneInput = GameObjectTool.GetChildUIScript<InputField>(Root, "PasswordGo/TelephoneInput");
            CodeInput = GameObjectTool.GetChildUIScript<InputField>(Root, "PasswordGo/CodeInput");
        FindCodeBtTx= GameObjectTool.GetChildUIScript<Text>(FindCodeBt.gameObject, "Text");
    }
    public override void InitEvent()
        {
            base.InitEvent();

            BackBt.onClick.AddListener(OnBackBt);
            LastBt.onClick.AddListener(OnLastBt);
            FindCodeBt.onClick.AddListener(OnFindCodeBt);
        }

    public override void OnShow()
    {
        base.OnShow();

        TelephoneInput.text = string.Empty;
        CodeInput.text = string.Empty;
    }

    /// <summary>
    /// Counts down by the frame time while the cooldown is non-negative and shows whole seconds
    /// left: 60 minus 0.5 s gives 59.5, shown as 59. Once the value goes below zero, the idle
    /// caption and the normal sprite come back.
    /// </summary>
    public override bool Update()
    {
        if (mFindCodeCd >= 0)
        {
            mFindCodeCd -= Time.deltaTime;
            // The caption changes on the first countdown frame, so the dimmed sprite is loaded
            // only once per countdown instead of on every frame.
            if(FindCodeBtTx.text == "获取验证码")
            {
                FindCodeBt.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Common/anniu_weidianliang", "png"));
            }
            GameObjectTool.SetText(FindCodeBtTx, string.Format("重新发送({0})",Mathf.FloorToInt(mFindCodeCd)));
        }
        else
        {
            // Comparing the caption means the sprite and text are restored once, not on every idle
            // frame.
            if (FindCodeBtTx.text != "获取验证码")
            {
                FindCodeBt.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Common/anniu", "png"));
                GameObjectTool.SetText(FindCodeBtTx, "获取验证码");
            }
              
        }
        return true;
    }
    #region UI Events
    private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOGIN_VIEW_OPEN");
        }
        /// <summary>
        /// The checks run in a fixed order and stop at the first failure: a valid phone, a code
        /// received from the server, a non-empty typed code, and a typed code equal to the stored
        /// one.
        /// </summary>
        private void OnLastBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            string teleName = TelephoneInput.text;
            string code = CodeInput.text;
            if (!Tool.CheckPhoneIsAble(teleName))
            {
                TipPanelParam param1 = TipPanelParam.Get().Init("提示", "请输入正确的手机号码", "确认", () =>
                {
                    
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param1);
                return;
            }
            // mCode stays empty until SetTelphoneCode receives the server reply.
            if (mCode == string.Empty)
            {
                TipPanelParam param1 = TipPanelParam.Get().Init("提示", "请先获取验证码", "确认", () =>
                {
                    
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param1);
                return;
            }
            if (code == string.Empty)
            {
                TipPanelParam param1 = TipPanelParam.Get().Init("提示", "验证码不能为空", "确认", () =>
                {
                    
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param1);
                return;
            }
            if (mCode != string.Empty && mCode != code)
            {
                TipPanelParam param1 = TipPanelParam.Get().Init("提示", "验证码错误", "确认", () =>
                {
                    
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param1);
                return;
            }
            Logger.Log("userid1=="+ userid);
            // The user id from the same reply is passed on to the panel that sets the new
            // password.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_AGAINPASSWORD_VIEW_OPEN", userid);
        }


        /// <summary>
        /// The code request is sent from the connect callback, so it goes out only after the
        /// connection succeeds.
        /// </summary>
        private void OnFindCodeBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            NetSocketHelper.GetInstance().Connect(VersionCtr.Instance.LocalVersionConfig.Config.Host, VersionCtr.Instance.LocalVersionConfig.Config.Port, OnConnectPassword, OnConnectFailed);
        }
    #endregion
    #region Net
    /// <summary>
    /// Returns silently while the cooldown is running, so repeated presses within 60 seconds send
    /// no further requests.
    /// </summary>
    private void OnConnectPassword()
        {
            if(mFindCodeCd>0)
            {
                return;
            }
            string teleName = TelephoneInput.text;
            if ( !Tool.CheckPhoneIsAble(teleName))
            {
                TipPanelParam param1 = TipPanelParam.Get().Init("提示", "请输入正确的手机号码", "确认", () =>
                {
                    
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param1);
                return;
            }
            // Setting the cooldown before sending starts the on-screen countdown at once.
            mFindCodeCd = 60;
            new REQ_cmd_telphonecode_req(teleName).Send();
        }
        /// <summary>
        /// Unlike LoginView, this has no failure count: every failure, including one after a retry,
        /// shows the retry dialog again.
        /// </summary>
        private void OnConnectFailed()
        {
            TipPanelParam param = TipPanelParam.Get().Init("网络异常", "网络连接异常，请检查网络，并尝试再次连接", "确认", TryConnectAgain);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
        }
        private void TryConnectAgain()
        {
            NetSocketHelper.GetInstance().Connect(VersionCtr.Instance.LocalVersionConfig.Config.Host, VersionCtr.Instance.LocalVersionConfig.Config.Port, OnConnectPassword, OnConnectFailed);
        }
    /// <summary>
    /// Called by PasswordLogic when the reply arrives; both values stay in place until Init resets
    /// the code.
    /// </summary>
    internal void SetTelphoneCode(Model_cmd_telphonecode_suc model)
    {
        mCode = model.code;
        userid = model.userid;
        Logger.Log("model.userid"+ model.userid);
       
    }
    #endregion


    #region 参数
    float mFindCodeCd;
        private string mCode;
    private Button BackBt;
        public InputField TelephoneInput;
        public InputField CodeInput;
    private Button FindCodeBt;
    private Text FindCodeBtTx;
    private Button LastBt;
    private uint userid;
       

    #endregion
}
}
