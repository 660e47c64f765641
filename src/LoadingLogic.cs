/*
 * Shows, hides and updates the loading panel through notifier commands. Open and close handlers
 * are registered in Init and removed in Remove; the change handler is registered in InitEvent and
 * removed in RemoveEvent. Opening stores the LoadingParame and calls Active, which hands it to
 * UIPanelManager.ShowPanel and keeps the returned view. The change command passes a string to that
 * view's OnChange.
 */
namespace MyopiaControl.Scripts
{
    public class LoadingLogic : BasePanelLogic
    {
        public static E_LogicSceneType LogicType
        {
            get { return E_LogicSceneType.All; }
        }

        /// <summary>
        /// Set by each open command; a param of another type is stored as null.
        /// </summary>
        private LoadingParame param;

        public LoadingLogic() : base(E_LogicName.LoadingLogic)
        {
        }

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, "ANEL_LOADING_VIEW", param);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_LOADING_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_LOADING_CLOSE", OnClose);
        }
        
        public override void InitEvent()
        {
            base.InitEvent();
            PanelEventsCenter.sNotifier.Regist("PANEL_LOADING_CHANGE", OnChange);
        }

        private void OnChange(ref EventArguments ea)
        {
            // A non-string payload becomes null and is still forwarded to the view.
            string text = ea.param as string;
            if (mView != null)
            {
                var temp= mView as MLoadingView;
              temp.OnChange(text);
            }
        }
        
        public override void RemoveEvent()
        {
            PanelEventsCenter.sNotifier.Remove("PANEL_LOADING_CHANGE", OnChange);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_LOADING_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_LOADING_CLOSE", OnClose);
        }

        private void OnOpen(ref EventArguments e)
        {
            param = e.param as LoadingParame;
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            Logger.Log("LoadingLogic OnClose");
            UIPanelManager.HidePanel(mView, true);
        }
    }
}
