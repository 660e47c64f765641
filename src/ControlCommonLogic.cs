/*
 * Opens, closes and redirects the common control panel in response to notifier commands. The open
 * and close handlers are registered in Init and removed in Remove, while the page-change handler
 * has its own InitEvent and RemoveEvent pair. Opening stores the incoming ControlCommonParame and
 * calls Active, which passes it to UIPanelManager.ShowPanel and keeps the returned view in mView.
 * A page change does not reshow the panel: it hands the new parameter to the view's OpenMainUI,
 * and it is dropped if no view has been shown yet.
 */
using Newtonsoft.Json;

namespace MyopiaControl.Scripts
{
    public class ControlCommonLogic : BasePanelLogic
    {
        public static E_LogicSceneType LogicType
        {
            get { return E_LogicSceneType.Hall; }
        }

        /// <summary>
        /// Last parameter received by the open command; Active passes it to the panel every time it
        /// shows.
        /// </summary>
        private ControlCommonParame parame;
        
        public ControlCommonLogic() : base(E_LogicName.ControlCommonLogic)
        {
        }
        
        /// <summary>
        /// Shows the panel with whatever parame holds, so OnOpen assigns it first; a direct call
        /// reuses the previous value, or null before any open.
        /// </summary>
        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, "PANEL_CONTROLCOMMON_VIEW", parame);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_CONTROLCOMMON_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_CONTROLCOMMON_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_CONTROLCOMMON_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_CONTROLCOMMON_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            PanelEventsCenter.sNotifier.Regist("PANEL_CONTROLCOMMON_CHANGE_PAGE", OnChangePage);
        }
        
        public override void RemoveEvent()
        {
            base.RemoveEvent();
            PanelEventsCenter.sNotifier.Remove("PANEL_CONTROLCOMMON_CHANGE_PAGE", OnChangePage);
        }

        private void OnOpen(ref EventArguments e)
        {
            // Direct cast, so a param of another type throws here instead of opening the panel.
            parame = (ControlCommonParame)e.param;
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView, true);
        }

        private void OnChangePage(ref EventArguments ea)
        {
            ControlCommonParame p = ea.param as ControlCommonParame;
            // Json.NET serializes the parameter only for this log line.
            Logger.Log($"OnChangePage ,mView:{mView},param:{JsonConvert.SerializeObject(p)}");
            // Before any open, mView is null and the page change is ignored.
            if (mView != null)
            {
                (mView as ControlCommonView).OpenMainUI(p);
            }
        }
    }
}
