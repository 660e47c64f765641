/*
 * Opens and closes the PSuccsePhoneView panel in response to two named commands on the panel event
 * center. Init registers both handlers and Remove unregisters the same pair, so each Init needs a
 * matching Remove for its registration to be undone.
 */
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    public class PSuccsePhoneLogic : BasePanelLogic
    {
        public PSuccsePhoneLogic() : base(E_LogicName.PSuccsePhoneLogic)
        {

        }
        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }
        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, PSuccsePhoneView.PanelName);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_PSUCCSEPHONE_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_PSUCCSEPHONE_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_PSUCCSEPHONE_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_PSUCCSEPHONE_CLOSE", OnClose);
        }

        void OnOpen(ref EventArguments e)
        {
            Active();
        }

        void OnClose(ref EventArguments e)
        {
            // mView is whatever the last Active call got back from ShowPanel.
            UIPanelManager.HidePanel(mView);
        }

    }
}
