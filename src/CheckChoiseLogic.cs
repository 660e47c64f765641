/*
 * Opens and hides the hall-scene check-choice panel in response to notifier commands. Init
 * subscribes to the open and close commands and Remove unsubscribes them. An open command stores
 * its PlayerUnit argument and then shows the panel with it, and a close command hides the panel
 * held in mView. InitEvent and RemoveEvent only switch per-frame updating on and off.
 */
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    public class CheckChoiseLogic : BasePanelLogic
    {
        public CheckChoiseLogic() : base(E_LogicName.CheckChoiseLogic)
        {

        }
        public static E_LogicSceneType LogicType
        {
            get
            {
                return E_LogicSceneType.Hall;
            }
        }

        /// <summary>
        /// Holds the PlayerUnit from the latest open command, or null if that command's param was
        /// not a PlayerUnit; it is passed to the panel as is.
        /// </summary>
        private PlayerUnit mParam;
        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, "PANEL_CHECKCHOISE_VIEW", mParam);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_CHECK_CHOISE_OPEN", OnOpen); ;
            PanelEventsCenter.sNotifier.Regist("PANEL_CHECK_CHOISE_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_CHECK_CHOISE_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_CHECK_CHOISE_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            SetIsNeedUpdate(true);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            SetIsNeedUpdate(false);
        }

        private void OnOpen(ref EventArguments e)
        {
            // This must be set before Active, because Active reads mParam when it shows the panel.
            mParam = e.param as PlayerUnit;
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView, true);
        }
    }
}
