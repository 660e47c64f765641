/*
 * Controls the user-name panel in the hall scene. Panel events open and close the view, and the
 * server's name-update success code finishes the change. Init registers the open and close
 * handlers and Remove drops them, while InitEvent and RemoveEvent add and drop the network handler
 * as a pair. On success the new name is stored locally, listeners are told, the panel is hidden
 * and the person main panel is opened again.
 */
namespace MyopiaControl.Scripts
{
    public class PChangeDataLogic : BasePanelLogic
    {
        private PChangeDataView mPChangeDataView;

        public PChangeDataLogic() : base(E_LogicName.PChangeDataLogic)
        { }


        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, PChangeDataView.PanelName);
            mPChangeDataView = mView as PChangeDataView;
        }


        public override void Init()
        {
            base.InitEvent();
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_PCHANGEDATA_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_PCHANGEDATA_CLOSE, OnClose);
        }

        public override void InitEvent()
        {
            SQSingleton<InnerNetBridge>.Instance.Regist((int)ResCode.CMD_UPDATEUSERNAME_SUC, OnUpdateUserName);
        }

        public override void RemoveEvent()
        {
            SQSingleton<InnerNetBridge>.Instance.Remove((int)ResCode.CMD_UPDATEUSERNAME_SUC, OnUpdateUserName);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_PCHANGEDATA_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_PCHANGEDATA_CLOSE, OnClose);
        }

        private void OnUpdateUserName(Resp obj)
        {
            // The name stored is read from the view's input field when the reply arrives, not from
            // the reply. This relies on Active having set mPChangeDataView.
            UserManager.ChangeUserName(mPChangeDataView.UserNameInput.text);
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.UPDATENAME_PERSON);
            UIPanelManager.HidePanel(mView);
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_PERSONMIAN_OPEN);
        }

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView);
        }
    }
}
