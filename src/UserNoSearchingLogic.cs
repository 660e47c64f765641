/*
 * Links the no-search-result panel to two event names. Init registers the open and close commands
 * and Remove unregisters them. Opening shows the view through Active, and closing hides the stored
 * mView.
 */
using UnityEngine;
namespace MyopiaControl.Scripts
{
    public class UserNoSearchingLogic : BasePanelLogic
    {

        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }

        public UserNoSearchingLogic() : base(E_LogicName.UserNoSearchingLogic)
        {

        }

        public override void Active()
        {
            base.Active();
            // Shows the panel with no parameters and keeps the returned view so OnClose can hide
            // it.
            mView = UIPanelManager.ShowPanel(this, UserNoSearchingView.PanelName, null);
        }

        public override void Init()
        {
            base.Init();

            PanelEventsCenter.sNotifier.Regist("PANEL_USERNOSEARCHING_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_USERNOSEARCHING_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_USERNOSEARCHING_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_USERNOSEARCHING_CLOSE", OnClose);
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
