/*
 * Controls the paged list of a player's recharge records. An open event stores the PlayerUnit and
 * shows RechargeRecordView with it; a close event destroys that view. Server
 * PEOPLERECHARGELIST_SUC replies are passed to the view's RefreshList. A
 * PANEL_RECHARGERECORD_REFRESH event, such as the one RechargeNumLogic sends after a successful
 * recharge, makes the view request its current page again.
 */
using MyopiaControl.Scripts;
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    public class RechargeRecordLogic : BasePanelLogic
    {
        PlayerUnit mPlayerUnit;

        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }
        public RechargeRecordLogic() : base(E_LogicName.RechargeRecordLogic) { }
        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, RechargeRecordView.PanelName, mPlayerUnit);
        }
        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_RECHARGERECORD_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_RECHARGERECORD_CLOSE, OnClose);
        }
        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_RECHARGERECORD_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_RECHARGERECORD_CLOSE, OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            InnerNetBridge.Instance.Regist((int)CMD.PEOPLERECHARGELIST_SUC, OnChargeListOver);
            // The refresh listener is registered together with the server reply rather than with
            // open and close.
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_RECHARGERECORD_REFRESH, OnRefresh);
        }
        public override void RemoveEvent()
        {
            base.RemoveEvent();
            InnerNetBridge.Instance.Remove((int)CMD.PEOPLERECHARGELIST_SUC, OnChargeListOver);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_RECHARGERECORD_REFRESH, OnRefresh);
        }

        /// <summary>
        /// The refresh event can arrive when this panel has never been shown, so the call is
        /// skipped while mView is null.
        /// </summary>
        private void OnRefresh(ref EventArguments e)
        {
            if (mView!=null)
            {
                (mView as RechargeRecordView).RefreshView();
            }
        }

        /// <summary>
        /// Replies whose model is not a Model_cmd_peoplerechargelist_over are ignored. Replies that
        /// arrive while no view exists are ignored as well.
        /// </summary>
        private void OnChargeListOver(Resp resp)
        {
           
            Model_cmd_peoplerechargelist_over peoplerechargelist_Over = resp.model as Model_cmd_peoplerechargelist_over;
            if (peoplerechargelist_Over == null)
                return;
            if (mView!=null)
            {
                (mView as RechargeRecordView).RefreshList(peoplerechargelist_Over);
            }
        }

        void OnOpen(ref EventArguments e)
        {
            // mPlayerUnit is set before Active runs, so ShowPanel passes the chosen player to the
            // view, which uses its Pid for every page request.
            mPlayerUnit = e.param as PlayerUnit;
            Active();
        }
        void OnClose(ref EventArguments e)
        {
            // The view is kept for the next opening; its OnShow starts again at page 1.
            UIPanelManager.DestroyPanel(mView);
        }
    }
}
