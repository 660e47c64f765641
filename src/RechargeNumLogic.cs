/*
 * Drives the panel for adding training sessions to one player. An open event stores the PlayerUnit
 * that comes with it and shows RechargeNumView with that player; a close event hides the view.
 * When the server answers with PEOPLERECHARGE_SUC, the returned count is applied to the matching
 * entry in UserManager.PlayerDic and a tip is shown. Confirming the tip hides the panel and asks
 * the recharge record list and the user main panel to refresh.
 */
using MyopiaControl.Scripts;
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    public class RechargeNumLogic : BasePanelLogic
    {
        PlayerUnit mParam;
        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }
        public RechargeNumLogic() : base(E_LogicName.RechargeNumLogic) { }
        public override void Active()
        {
            base.Active();
            // mParam is handed to ShowPanel as the view's parameter, and OnOpen sets it just
            // before calling Active, so the view receives the player chosen in the open event.
            mView = UIPanelManager.ShowPanel(this, RechargeNumView.PanelName, mParam);
        }
        public override void Init()
        {
            base.Init();

            // Opening and closing go through the panel event bus, while the server success reply
            // is registered separately in InitEvent.
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_RECHARGENUM_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_RECHARGENUM_CLOSE, OnClose);
        }
        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_RECHARGENUM_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_RECHARGENUM_CLOSE, OnClose);
        }
        public override void InitEvent()
        {
            base.InitEvent();
            InnerNetBridge.Instance.Regist((int)CMD.PEOPLERECHARGE_SUC, OnPeopleRechargeSuc);

        }
        public override void RemoveEvent()
        {
            base.RemoveEvent();
            InnerNetBridge.Instance.Remove((int)CMD.PEOPLERECHARGE_SUC, OnPeopleRechargeSuc);
        }

        private void OnPeopleRechargeSuc(Resp resp)
        {
            var model_Cmd_peoplerecharge_suc = resp.model as Model_cmd_peoplerecharge_suc;
            // The player is looked up by the peopleid carried in the reply, and the reply's
            // traiNnum is passed to that player's ChangeTraiNnum.
            UserManager.PlayerDic[model_Cmd_peoplerecharge_suc.peopleid].ChangeTraiNnum(model_Cmd_peoplerecharge_suc.traiNnum);


            TipPanelParam param = TipPanelParam.Get().Init("提示", "添加训练次数成功！", "确认", () =>
            {
                // Hiding and refreshing wait for the tip's confirm button, so the panel stays up
                // until the user acknowledges it. The two refresh events let the record list and
                // the main panel show the new count.
                UIPanelManager.HidePanel(mView, true);
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_RECHARGERECORD_REFRESH, null);
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_USERMAIN_REFRESH, null);
            });
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
        }

        void OnOpen(ref EventArguments e)
        {
            mParam = e.param as PlayerUnit;
            Active();
        }
        void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView, true);
        }
    }
}
