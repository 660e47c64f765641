/*
 * Controls the old-phone check panel in the hall scene. Besides the usual open, close and network
 * registrations, Active sets the update flag. PChangePhoneView is the only view here with a
 * per-frame Update, which runs its resend countdown. When the server returns the code success
 * reply, the code in its model is handed to the view for comparison.
 */
namespace MyopiaControl.Scripts
{
    public class PChangePhoneLogic : BasePanelLogic
    {
        private PChangePhoneView mPChangePhoneView;

        public PChangePhoneLogic() : base(E_LogicName.PChangePhoneLogic)
        { }


        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, PChangePhoneView.PanelName);
            mPChangePhoneView = mView as PChangePhoneView;
            SetIsNeedUpdate(true);
        }


        public override void Init()
        {
            base.Init();

            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_PCHANGEPHONE_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_PCHANGEPHONE_CLOSE, OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            SQSingleton<InnerNetBridge>.Instance.Regist((int)ResCode.CMD_TELPHONECODE_SUC, OnTelphoneCodeSuc);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            SQSingleton<InnerNetBridge>.Instance.Remove((int)ResCode.CMD_TELPHONECODE_SUC, OnTelphoneCodeSuc);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_PCHANGEPHONE_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_PCHANGEPHONE_CLOSE, OnClose);
        }

        private void OnTelphoneCodeSuc(Resp resp)
        {
            // The code goes to the view that Active last showed, and PChangePhoneView keeps it for
            // OnLastBt's comparison.
            Model_cmd_telphonecode_suc result = resp.model as Model_cmd_telphonecode_suc;
            mPChangePhoneView.SetTelphoneCode(result);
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
