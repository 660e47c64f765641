/*
 * Opens the panel for one saved self-check record. A PANEL_CHECKSELFRECORDINFO_OPEN command
 * carries a list item, and its peopleid and id go out in a detail request before the panel is
 * shown. The detail reply is then pushed into the view. Panel commands are registered in Init and
 * dropped in Remove, and the reply handler is tied to InitEvent and RemoveEvent.
 */
namespace MyopiaControl.Scripts
{
    public class CheckSelfRecordInfoLogic : BasePanelLogic
    {
        /// <summary>
        /// List item from the last open command, passed to the view as its parameter in Active, or
        /// null when the command carried none.
        /// </summary>
        private Model_cmd_manualentryt_listsucItem mParam;
        private CheckSelfRecordInfoView mSelfRecordInfoView;
        public CheckSelfRecordInfoLogic() : base(E_LogicName.CheckSelfRecordInfoLogic)
        {
        }

        public static E_LogicSceneType LogicType => E_LogicSceneType.Hall;

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, CheckSelfRecordInfoView.PanelName, mParam);
            mSelfRecordInfoView = mView as CheckSelfRecordInfoView;
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_CHECKSELFRECORDINFO_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_CHECKSELFRECORDINFO_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_CHECKSELFRECORDINFO_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_CHECKSELFRECORDINFO_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_manualentryt_idsuc, OnGetManualentryt);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_manualentryt_idsuc, OnGetManualentryt);
        }
        
        private void OnGetManualentryt(Resp resp)
        {
            var model = resp.model as Model_cmd_manualentryt_idsuc;
            // Drops a reply that arrives while no view has been shown yet.
            if (mSelfRecordInfoView != null)
            {
                mSelfRecordInfoView.RefreshModel(model);
            }
        }

        private void OnOpen(ref EventArguments e)
        {
            if (e.param != null)
            {
                mParam = e.param as Model_cmd_manualentryt_listsucItem;
                // The request is sent before Active shows the panel; with a null parameter no
                // request is sent and the panel opens without detail data.
                new REQ_cmd_manualentryt_idreq(mParam.peopleid,mParam.id).Send();
            }
            else
            {
                mParam = null;
            }
            Active();
        }
        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView, true);
        }
    }
}
