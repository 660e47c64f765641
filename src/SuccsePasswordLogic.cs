/*
 * Hall-scene logic for the password-success panel. Init registers OnOpen and OnClose with the
 * panel notifier for that panel's open and close commands. An open command calls Active, which
 * shows the panel through UIPanelManager and keeps the returned view in mView. A close command
 * hides that stored view.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class SuccsePasswordLogic : BasePanelLogic
    {
        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }

        public SuccsePasswordLogic() : base(E_LogicName.SuccsePasswordLogic)
        {

        }

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, "PANEL_SUCCSEPASSWORD_VIEW", null);
        }

        public override void Init()
        {
            PanelEventsCenter.sNotifier.Regist("PANEL_SUCCSEPASSWORD_VIEW_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_SUCCSEPASSWORD_VIEW_CLOSE", OnClose);
        }

        /// <summary>
        /// Remove takes off the same handlers that Init registered, so later open and close
        /// commands no longer reach this instance.
        /// </summary>
        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_SUCCSEPASSWORD_VIEW_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_SUCCSEPASSWORD_VIEW_CLOSE", OnClose);
        }

        void OnOpen(ref EventArguments e)
        {
            Active();
        }

        void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView, true);
        }
    }
}
