
/*
 * Controls the verification-code panel for binding an existing user. The open command stores its
 * UserSearchViewMod and shows the view with it. Init and Remove register and unregister the open
 * and close commands, while InitEvent and RemoveEvent do the same for the bind success and error
 * network replies. An error shows a tip. Success shows a tip whose confirm closes this panel and
 * the add-user panel, then asks the main user list to refresh.
 */
namespace MyopiaControl.Scripts
{
    public class UserSearchingLogic : BasePanelLogic
    {
        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }

        UserSearchViewMod mParam;

        public UserSearchingLogic() : base(E_LogicName.UserSearchingLogic)
        {

        }

        public override void Active()
        {
            base.Active();
            // Turns on per-frame updates before showing the view; UserSearchingView.Update runs
            // the resend countdown.
            SetIsNeedUpdate(true);
            mView = UIPanelManager.ShowPanel(this, UserSearchingView.PanelName, mParam);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_USERSEARCHING_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_USERSEARCHING_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_USERSEARCHING_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_USERSEARCHING_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peoplesomebind_suc, OnPeoplesomeBindSuc);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peoplesomebind_err, OnPeoplesomeBindErr);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peoplesomebind_suc, OnPeoplesomeBindSuc);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peoplesomebind_err, OnPeoplesomeBindErr);
        }


        private void OnOpen(ref EventArguments e)
        {
            // The as-cast yields null for any other parameter type, and the view's OnShow then
            // reads phone from it without a check.
            mParam = e.param as UserSearchViewMod;
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView, true);
            
        }

        private void OnPeoplesomeBindErr(Resp obj)
        {
   
            var param = TipPanelParam.Get().Init("提示",
                "验证码错误", "确认", () =>
                {
                    
                });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                                        param);
        }
        private void OnPeoplesomeBindSuc(Resp obj)
        {

            var param = TipPanelParam.Get().Init("提示",
                "验证码正确，用户添加绑定成功", "确认", () =>
                {
                    // These three steps run only when the user confirms the success tip, not when
                    // the reply arrives.
                    UIPanelManager.HidePanel(mView, true);
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERADDPARAME_CLOSE", null);
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERMAIN_REFRESH", null);
                });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                                        param);
        }
    }
}
