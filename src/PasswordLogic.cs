/*
 * Links the password-recovery panel to the panel command bus and the network. Init registers the
 * PANEL_PASSWORD_VIEW_OPEN and PANEL_PASSWORD_VIEW_CLOSE commands, and InitEvent subscribes to the
 * cmd_telphonecode_suc reply. Opening calls Active, which shows PasswordView and caches it, and
 * the reply handler hands the server model to that cached view. Remove and RemoveEvent undo the
 * two groups of registrations.
 */
using MyopiaControl.Scripts;
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
public class PasswordLogic : BasePanelLogic
{
    public PasswordLogic() : base(E_LogicName.PasswordLogic)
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
        mView = UIPanelManager.ShowPanel(this, PasswordView.PanelName);

        // The cached view stays null until Active has run, so OnTelphoneCodeSuc depends on the
        // panel having been opened at least once.
        mPasswordView = mView as PasswordView;
    }

   

    public override void Init()
    {
        base.InitEvent();

        
        PanelEventsCenter.sNotifier.Regist("PANEL_PASSWORD_VIEW_OPEN", OnOpen);
        PanelEventsCenter.sNotifier.Regist("PANEL_PASSWORD_VIEW_CLOSE", OnClose);
    }
    public override void InitEvent()
    {
        base.InitEvent();

        SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_telphonecode_suc, OnTelphoneCodeSuc);
    }
    public override void RemoveEvent()
    {
        base.RemoveEvent();

        SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_telphonecode_suc, OnTelphoneCodeSuc);
    }



    public override void Remove()
    {
        base.Remove();
        PanelEventsCenter.sNotifier.Remove("PANEL_PASSWORD_VIEW_OPEN", OnOpen);
        PanelEventsCenter.sNotifier.Remove("PANEL_PASSWORD_VIEW_CLOSE", OnClose);
    }

    #region 数据转换
    PasswordView mPasswordView;
    #endregion
    #region Event Handlers
    private void OnClose(ref EventArguments e)
    {
        UIPanelManager.HidePanel(mView);
    }

    private void OnOpen(ref EventArguments e)
    {
        Active();
    }
    #endregion
    #region 网络消息
    /// <summary>
    /// Passes the server's code and user id on to the view, which checks the typed code against
    /// them in OnLastBt.
    /// </summary>
    private void OnTelphoneCodeSuc(Resp resp)//finding code回报
    {
        Model_cmd_telphonecode_suc model = resp.model as Model_cmd_telphonecode_suc;
        mPasswordView.SetTelphoneCode(model);
    }
    #endregion
}
}
