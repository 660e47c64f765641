/*
 * Runs a registration panel built on the phone-number and verification-code flow. The find-code
 * button connects to the server and, on success, checks the phone, starts a 60-second cooldown and
 * requests a code; the reply reaches SetTelphoneCode and is stored in mCode. Update drives the
 * countdown caption and sprite each frame. OnLastBt checks the phone, the code and a 6 to 12
 * character password, then dispatches On_Register_info with a CSRegisterInfo instead of sending a
 * request itself.
 */
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
public class RegisterView : BasePanelAdapter
{
    public static string PanelName
    {
        get { return "PANEL_REGISTER_VIEW"; }
    }
    public RegisterView()
    {
        panelType = EPanelType.Content;
        panelLevel = 1;
        SetPanelPrefabPath("UI/Login/RegisterView");
    }

    /// <summary>
    /// Resets the cooldown and stored code, then binds widgets under the "Regiter" child; these
    /// paths must match the prefab.
    /// </summary>
    public override void Init()
    {
        mFindCodeCd = 0;
        mCode = string.Empty;
        BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
        RegisterBt = GameObjectTool.GetChildUIScript<Button>(Root, "Regiter/RegisterBt");
        FindCodeBt = GameObjectTool.GetChildUIScript<Button>(Root, "Regiter/FindCodeBt");
        TelephoneInput = GameObjectTool.GetChildUIScript<InputField>(Root, "Regiter/TelephoneInput");
        CodeInput = GameObjectTool.GetChildUIScript<InputField>(Root, "Regiter/CodeInput");
        FindCodeBtTx = GameObjectTool.GetChildUIScript<Text>(FindCodeBt.gameObject, "Text");
        PasswordInput = GameObjectTool.GetChildUIScript<InputField>(Root, "Regiter/PasswordInput");
    }
    public override void InitEvent()
    {
        base.InitEvent();

        BackBt.onClick.AddListener(OnBackBt);
        RegisterBt.onClick.AddListener(OnLastBt);
        FindCodeBt.onClick.AddListener(OnFindCodeBt);
    }

    public override void OnShow()
    {
        base.OnShow();

        TelephoneInput.text = string.Empty;
        CodeInput.text = string.Empty;
        PasswordInput.text = string.Empty;
    }

    /// <summary>
    /// Same countdown as PasswordView: the non-negative cooldown shrinks by the frame time and
    /// shows whole seconds, for example 12.7 shows 12, and below zero the idle caption and normal
    /// sprite come back.
    /// </summary>
    public override bool Update()
    {
        if (mFindCodeCd >= 0)
        {
            mFindCodeCd -= Time.deltaTime;
            if (FindCodeBtTx.text == "获取验证码")
            {
                FindCodeBt.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath("UI/Sprites/Common/anniu_weidianliang", "png"));
            }
            GameObjectTool.SetText(FindCodeBtTx, string.Format("重新发送({0})", Mathf.FloorToInt(mFindCodeCd)));
        }
        else
        {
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
    /// Wired to the register button. Checks stop at the first failure: phone, a code received from
    /// the server, a non-empty typed code, a matching code, a non-empty password, then the password
    /// length.
    /// </summary>
    private void OnLastBt()
    {
        SourceManager.Instance.PlayButtonAudio();
        string teleName = TelephoneInput.text;
        string code = CodeInput.text;
        string password = PasswordInput.text;
        if (!Tool.CheckPhoneIsAble(teleName))
        {
            TipPanelParam param1 = TipPanelParam.Get().Init("提示", "请输入正确的手机号码", "确认", () =>
            {

            });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param1);
            return;
        }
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

        if (password == string.Empty)
        {
            TipPanelParam param1 = TipPanelParam.Get().Init("提示", "登录密码不能为空", "确认", () =>
            {

            });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param1);
            return;
        }
        // Lengths from 6 to 12 pass: "abc123" with 6 characters passes, while "abc12" with 5 or a
        // 13-character password shows the length tip.
        if (password.Length < 6 || password.Length > 12)
        {
            TipPanelParam param1 = TipPanelParam.Get().Init("提示", "登录密码长度为6-12位", "确认", () =>
            {

            });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param1);
            return;
        }

        // The stored server code is sent rather than the typed text; by this point the two are
        // equal.
        var info = new CSRegisterInfo
        {
            telphone = teleName,
            password = password,
            telephoneCode = mCode,
        };
        PanelEventsCenter.sNotifier.DispatchCmd("On_Register_info", info);
    }
    private void OnFindCodeBt()
    {
        SourceManager.Instance.PlayButtonAudio();
        NetSocketHelper.GetInstance().Connect(VersionCtr.Instance.LocalVersionConfig.Config.Host, VersionCtr.Instance.LocalVersionConfig.Config.Port, OnConnectPassword, OnConnectFailed);
    }
    #endregion
    #region Net
    /// <summary>
    /// A running cooldown makes this return silently, so presses within 60 seconds send nothing
    /// more.
    /// </summary>
    private void OnConnectPassword()
    {
        if (mFindCodeCd > 0)
        {
            return;
        }
        string teleName = TelephoneInput.text;
        if (!Tool.CheckPhoneIsAble(teleName))
        {
            TipPanelParam param1 = TipPanelParam.Get().Init("提示", "请输入正确的手机号码", "确认", () =>
            {

            });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param1);
            return;
        }
        // Unlike the newer RegisterView, the phone number the code was sent to is not stored, so
        // OnLastBt compares only the code.
        mFindCodeCd = 60;
        new REQ_cmd_newtelphonecode_req(teleName).Send();
    }
    private void OnConnectFailed()
    {
        TipPanelParam param = TipPanelParam.Get().Init("网络异常", "网络连接异常，请检查网络，并尝试再次连接", "确认", TryConnectAgain);
        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
    }
    private void TryConnectAgain()
    {
        NetSocketHelper.GetInstance().Connect(VersionCtr.Instance.LocalVersionConfig.Config.Host, VersionCtr.Instance.LocalVersionConfig.Config.Port, OnConnectPassword, OnConnectFailed);
    }

    #endregion
    #region 数据转换
    /// <summary>
    /// Called by RegisterLogic when the reply arrives; the value stays until Init resets it.
    /// </summary>
    internal void SetTelphoneCode(Model_cmd_newtelphonecode_suc model)
    {
        mCode = model.code;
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
    private Button RegisterBt;
    public InputField PasswordInput;

    #endregion
}
}
