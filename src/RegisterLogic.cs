/*
 * Links the registration panel to the panel command bus and the network. Init registers the
 * PANEL_REGISTER_VIEW_OPEN and PANEL_REGISTER_VIEW_CLOSE commands, and InitEvent subscribes to
 * three replies: the new-phone code, registration success and registration error. Opening calls
 * Active, which shows RegisterView and caches it for the reply handlers. Success hides the panel
 * and shows a tip whose confirm button reopens the login panel; an error shows one of two tips
 * depending on the server's code.
 */
using MyopiaControl.Scripts;
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
public class RegisterLogic : BasePanelLogic
{
    public RegisterLogic() : base(E_LogicName.RegisterLogic)
    {

    }

    public static E_LogicSceneType LogicType
    {
        get { return E_LogicSceneType.Hall; }
    }



    public override void Active()
    {
        base.Active();
        SetIsNeedUpdate(true);
        mView = UIPanelManager.ShowPanel(this, RegisterView.PanelName);

        mRegisterView = mView as RegisterView;
    }


    public override void Init()
    {
        base.InitEvent();
        PanelEventsCenter.sNotifier.Regist("PANEL_REGISTER_VIEW_OPEN", OnOpen);
        PanelEventsCenter.sNotifier.Regist("PANEL_REGISTER_VIEW_CLOSE", OnClose);
    }
    public override void InitEvent()
    {
        // Each of these is removed again in RemoveEvent, with the same protocol and handler pairs.
        SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_newtelphonecode_suc, OnTelphoneCodeSuc);
        SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_register_suc, OnRegisterScuess);
        SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_register_err, OnRegisterFailed);
    }

    public override void RemoveEvent()
    {
        SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_newtelphonecode_suc, OnTelphoneCodeSuc);
        SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_register_suc, OnRegisterScuess);
        SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_register_err, OnRegisterFailed);
    }
    public override void Remove()
    {
        base.Remove();
        PanelEventsCenter.sNotifier.Remove("PANEL_REGISTER_VIEW_OPEN", OnOpen);
        PanelEventsCenter.sNotifier.Remove("PANEL_REGISTER_VIEW_CLOSE", OnClose);
    }
    #region 数据转换
    RegisterView mRegisterView;
    #endregion
    #region Net消息
    private void OnRegisterFailed(Resp obj)
    {
        var info = (obj.model as Model_cmd_register_err);
        // A szDescribe of 1 means the phone number is already registered; any other value is
        // reported as an existing user name.
        if(info.szDescribe == 1)
        {
            TipPanelParam param1 = TipPanelParam.Get().Init("提示", "手机号码已注册", "确认", () =>
            {
                
            });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param1);
        }
        else
        {
            TipPanelParam param1 = TipPanelParam.Get().Init("提示", "已存在该用户名", "确认", () =>
            {
                
            });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param1);
        }
    }

    /// <summary>
    /// The panel is hidden first, and the login panel opens only when the user confirms the success
    /// tip.
    /// </summary>
    private void OnRegisterScuess(Resp obj)
    {
        UIPanelManager.HidePanel(mRegisterView);
        TipPanelParam param1 = TipPanelParam.Get().Init("提示", "注册成功！！", "确认", () =>
        {
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOGIN_VIEW_OPEN");
        });
        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param1);
    }

    /// <summary>
    /// Forwards the server's verification code to the cached view, which needs Active to have run
    /// first.
    /// </summary>
    private void OnTelphoneCodeSuc(Resp resp)//finding code回报
    {
        Model_cmd_newtelphonecode_suc model = resp.model as Model_cmd_newtelphonecode_suc;
        Logger.Log("telphoenNew received");
        mRegisterView.SetTelphoneCode(model);
    }
    #endregion
    #region Event Handlers

    private void OnOpen(ref EventArguments e)
    {
        Active();
    }

    private void OnClose(ref EventArguments e)
    {
        UIPanelManager.HidePanel(mView);
    }
    #endregion
}
}
