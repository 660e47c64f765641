/*
 * Controls the avatar panel in the hall scene. Init and Remove handle the open and close panel
 * events, and InitEvent and RemoveEvent handle the face-change success code. When the server
 * confirms, the view's selection is stored and broadcast, then the panel is hidden.
 */
namespace MyopiaControl.Scripts
{
    public class PChangeHeadLogic : BasePanelLogic
    {
        private PChangeHeadView mPChangeHeadView;

        public PChangeHeadLogic() : base(E_LogicName.PChangeHeadLogic)
        { }


        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, PChangeHeadView.PanelName);
            mPChangeHeadView = mView as PChangeHeadView;
        }


        public override void Init()
        {
            base.Init();

            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_PCHANGEHEAD_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_PCHANGEHEAD_CLOSE, OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            SQSingleton<InnerNetBridge>.Instance.Regist((int)ResCode.CMD_MODIFYFACEID_SUC, OnChangeFace);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            SQSingleton<InnerNetBridge>.Instance.Remove((int)ResCode.CMD_MODIFYFACEID_SUC, OnChangeFace);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_PCHANGEHEAD_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_PCHANGEHEAD_CLOSE, OnClose);
        }

        private void OnChangeFace(Resp obj)
        {
            // HeadNum counts from one while the stored face id counts from zero. Picking head4
            // gives HeadNum 4, so both ChangeFace and the CHANGE_HEAD event get 3. HeadNum is read
            // from the view when the reply arrives, so if another head is clicked in between, that
            // one is stored.
            UserManager.ChangeFace(mPChangeHeadView.HeadNum - 1);
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_PERSONMIAN_OPEN);
            PanelEventsCenter.sNotifier.DispatchCmdInt(PanelEvents.CHANGE_HEAD, (int)mPChangeHeadView.HeadNum-1);
            UIPanelManager.HidePanel(mView);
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
