/*
 * Shows the panel named "PANEL_CONTROLOPRETE_VIEW" on its open event and hides it through
 * HidePanel with true on its close event. Init registers both handlers, and Remove calls the base
 * before removing the same pair. MOpreteView also hides itself through the same HidePanel call
 * from its own buttons, so the close event is not the only way the panel goes away.
 */
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    public class MOpreteLogic:BasePanelLogic
    {
        public MOpreteLogic() : base(E_LogicName.MOpreteLogic)
        {

        }
        public static E_LogicSceneType LogicType
        {
            get { return E_LogicSceneType.Hall; }
        }
        public override void Active()
        {
            base.Active();
            mView=UIPanelManager.ShowPanel(this,"PANEL_CONTROLOPRETE_VIEW",null);
        }
        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_CONTROLOPRETE_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_CONTROLOPRETE_CLOSE", OnClose);
        }
        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_CONTROLOPRETE_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_CONTROLOPRETE_CLOSE", OnClose);
        }

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }
        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView, true);
        }
    }
}
