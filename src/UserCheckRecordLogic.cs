/*
 * Drives the check-record panel: open and close commands arrive on the panel notifier, and two
 * network replies (check list and self-entry list) are passed to the view. OnOpen stores the
 * PlayerUnit sent with the command, and Active shows the view with it. Each decoded reply goes to
 * the matching refresh method on the view. Init and Remove pair up for the panel commands, and
 * InitEvent and RemoveEvent pair up for the network protocols; each removes the same handlers its
 * partner registered.
 */
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    public class UserCheckRecordLogic : BasePanelLogic
    {
        public static E_LogicSceneType LogicType => E_LogicSceneType.Hall;

        /// <summary>
        /// Set by OnOpen from the command parameter and handed to the view in Active. It is null
        /// when the command carries no PlayerUnit.
        /// </summary>
        private PlayerUnit mPlayerUnit;

        public UserCheckRecordLogic() : base(E_LogicName.UserCheckRecordLogic)
        {
        }

        public override void Active()
        {
            base.Active();
            // The player unit is passed as the panel parameter, and the view reads it back in
            // OnShow. OnOpen must therefore assign the field before it calls Active.
            mView = UIPanelManager.ShowPanel(this, "PANEL_USERCHECKRECORD_VIEW", mPlayerUnit);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_USERCHECKRECORD_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_USERCHECKRECORD_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_USERCHECKRECORD_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_USERCHECKRECORD_CLOSE", OnClose);
        }


        public override void InitEvent()
        {
            base.InitEvent();

            //检查
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_peoplechecklist_over, OnPeopleCheckList);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_manualentryt_listover, OnPeopleCheckSelfList);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();

            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_peoplechecklist_over, OnPeopleCheckList);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_manualentryt_listover, OnPeopleCheckSelfList);
        }

        //检查信息
        private void OnPeopleCheckList(Resp obj)
        {
            // A reply whose model has a different type becomes null through the as-cast, and is
            // only logged.
            var model = obj.model as Model_cmd_peoplechecklist_over;

            if (model == null)
            {
                Logger.LogError("OnPeopleCheckList model==null");
                return;
            }

            // Replies that arrive while no view exists are dropped without effect.
            if (mView != null)
            {
                (mView as UserCheckRecordView).RefreshList(model);
            }

        }


        //自检信息
        private void OnPeopleCheckSelfList(Resp resp)
        {
            var model = resp.model as Model_cmd_manualentryt_listover;

            if (model == null)
            {
                Logger.LogError("OnPeopleCheckSelfList model==null");
                return;
            }

            if (mView != null)
            {
                (mView as UserCheckRecordView).RefreshSelfList(model);
            }
        }


        private void OnOpen(ref EventArguments e)
        {
            if (e.param != null)
            {
                // A parameter of any other type also leaves the field null through the as-cast.
                mPlayerUnit = e.param as PlayerUnit;
            }
            else
            {
                mPlayerUnit = null;
            }

            Active();

        }

        private void OnClose(ref EventArguments e)
        {
            // Destroys the view instead of hiding it, unlike the close handler in UserMainLogic,
            // which hides its panel.
            UIPanelManager.DestroyPanel(mView);
        }



    }
}
