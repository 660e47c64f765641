/*
 * Shows the tip popup when the tip-open command arrives with a TipPanelParam, and hides it on the
 * tip-close command. Its LogicType is All, and the popup is opened through PopTopPanel together
 * with the stored parameter.
 */
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    public class TipPanelLogic : BasePanelLogic
    {
        public TipPanelLogic() : base(E_LogicName.TipPanelLogic)
        {
        }

        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.All; } }
        private TipPanelParam param;
        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.PopTopPanel(this, TipPanelView.PanelName, param);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_TIP_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_TIP_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_TIP_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_TIP_CLOSE", OnClose);
        }

        void OnOpen(ref EventArguments e)
        {
            // The as cast gives null both for a missing param and for one of another type; in
            // either case the popup is not shown and the field is left null.
            param = e.param as TipPanelParam;
            if (param == null)
            {
                Logger.LogError("TipPanelLogic param==null return");
                return;
            }
            Active();
        }

        void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView);
        }


    }
}
