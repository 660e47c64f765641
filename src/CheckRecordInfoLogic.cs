/*
 * Drives the check record detail panel: a panel event opens or closes it, and server responses
 * fill in its sections. OnOpen stores the record carried by the open event in mParam and calls
 * Active, which shows the panel with that record and keeps the returned view in mView. Each
 * network handler casts the response model to its own type and hands it to the matching refresh
 * method on the view, but only once mView is set. Init and InitEvent register the panel and
 * network handlers, and Remove and RemoveEvent unregister the same pairs.
 */
namespace MyopiaControl.Scripts
{
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class CheckRecordInfoLogic : BasePanelLogic
    {
        /// <summary>
        /// Record chosen when the panel was opened. It is null when the open event has no param, or
        /// when the param is not a Model_cmd_peoplechecklist_sucItem, because the 'as' cast then
        /// yields null.
        /// </summary>
        private Model_cmd_peoplechecklist_sucItem mParam;

        public CheckRecordInfoLogic() : base(E_LogicName.CheckRecordInfoLogic)
        {
        }

        /// <summary>
        /// The Hall scene type this logic belongs to.
        /// </summary>
        public static E_LogicSceneType LogicType
        {
            get
            {
                return E_LogicSceneType.Hall;
            }
        }

        public override void Active()
        {
            base.Active();
            // mParam is passed to the view on every Active call, so opening the panel again with
            // another record shows that record.
            this.mView = UIPanelManager.ShowPanel(this, "PANEL_CHECKRECORDINFO_VIEW", this.mParam);
        }

        public override void Init()
        {
            base.Init();
            // These two panel event names are the ones Remove unregisters; any rename must be made
            // in both places.
            PanelEventsCenter.sNotifier.Regist("PANEL_CHECKRECORDINFO_OPEN", new Notifier.Eventhandler(this.OnOpen));
            PanelEventsCenter.sNotifier.Regist("PANEL_CHECKRECORDINFO_CLOSE", new Notifier.Eventhandler(this.OnClose));
        }

        public override void InitEvent()
        {
            base.InitEvent();
            // Six protocol results map to six handlers here, and RemoveEvent removes exactly the
            // same pairs.
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopleadjustlist_over, new Action<Resp>(this.OnPeopleAdjustListOver));
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopleadjusteyelist_over, new Action<Resp>(this.OnPeopleAdjustEyeListOver));
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopleronghelist_over, new Action<Resp>(this.OnPeopleRongheOver));
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peoplelitishilist_over, new Action<Resp>(this.OnPeopleLitishiOver));
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peopleeyelist_over, new Action<Resp>(this.OnPeopleEyeListOver));
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peoplecheckid_suc, new Action<Resp>(this.OnPeopleCheckIdSuc));
        }

        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(this.mView, true);
        }

        private void OnOpen(ref EventArguments e)
        {
            // The else branch clears the previous record, so an open event with no param does not
            // show stale data.
            if (e.param != null)
            {
                this.mParam = e.param as Model_cmd_peoplechecklist_sucItem;
            }
            else
            {
                this.mParam = null;
            }
            // Each open event shows the panel through Active, even if it is already showing.
            this.Active();
        }

        private void OnPeopleAdjustEyeListOver(Resp resp)
        {
            Model_cmd_peopleadjusteyelist_over model = resp.model as Model_cmd_peopleadjusteyelist_over;
            // A response that arrives before Active has set mView is dropped, not kept for later.
            if (this.mView != null)
            {
                (this.mView as CheckRecordInfoView).RefreshAdjust(model);
            }
        }

        private void OnPeopleAdjustListOver(Resp resp)
        {
        }

        private void OnPeopleCheckIdSuc(Resp resp)
        {
            Model_cmd_peoplecheckid_suc model = resp.model as Model_cmd_peoplecheckid_suc;
            if (this.mView != null)
            {
                (this.mView as CheckRecordInfoView).ShowBase(model);
            }
        }

        private void OnPeopleEyeListOver(Resp resp)
        {
            Model_cmd_peopleeyelist_over model = resp.model as Model_cmd_peopleeyelist_over;
            // Eye-list results go to RefreshAdjust, like the adjust-eye-list results handled
            // above.
            if (this.mView != null)
            {
                (this.mView as CheckRecordInfoView).RefreshAdjust(model);
            }
        }

        private void OnPeopleLitishiOver(Resp resp)
        {
            Model_cmd_peoplelitishilist_over model = resp.model as Model_cmd_peoplelitishilist_over;
            if (this.mView != null)
            {
                (this.mView as CheckRecordInfoView).Refresh3DEye(model);
            }
        }

        private void OnPeopleRongheOver(Resp resp)
        {
            Model_cmd_peopleronghelist_over model = resp.model as Model_cmd_peopleronghelist_over;
            if (this.mView != null)
            {
                (this.mView as CheckRecordInfoView).RefreshMixEye(model);
            }
        }

        public override void Remove()
        {
            base.Remove();
            // A new delegate for the same instance method compares equal to the one registered in
            // Init, which is what this removal relies on.
            PanelEventsCenter.sNotifier.Remove("PANEL_CHECKRECORDINFO_OPEN", new Notifier.Eventhandler(this.OnOpen));
            PanelEventsCenter.sNotifier.Remove("PANEL_CHECKRECORDINFO_CLOSE", new Notifier.Eventhandler(this.OnClose));
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            // Mirrors InitEvent protocol by protocol, so no handler stays bound to this instance
            // after removal.
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopleadjustlist_over, new Action<Resp>(this.OnPeopleAdjustListOver));
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopleadjusteyelist_over, new Action<Resp>(this.OnPeopleAdjustEyeListOver));
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopleronghelist_over, new Action<Resp>(this.OnPeopleRongheOver));
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peoplelitishilist_over, new Action<Resp>(this.OnPeopleLitishiOver));
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peopleeyelist_over, new Action<Resp>(this.OnPeopleEyeListOver));
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peoplecheckid_suc, new Action<Resp>(this.OnPeopleCheckIdSuc));
        }
    }
}
