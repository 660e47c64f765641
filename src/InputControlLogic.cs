/*
 * Opens the input-control panel in response to the input-setting events. The event names use
 * "INPUTSETTING" while the panel shown is "PANEL_INPUTCONTROL_VIEW", so callers such as
 * HospitalMianView must dispatch "PANEL_INPUTSETTING_OPEN". Activation keeps a typed reference to
 * the view, and closing destroys the panel.
 */
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    public class InputControlLogic : BasePanelLogic
    {
        private InputControlView mInputControlView;
        public InputControlLogic() : base(E_LogicName.InputControl)
        {

        }

        public static E_LogicSceneType LogicType
        {
            get
            {
                return E_LogicSceneType.Hall;
            }
        }

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, "PANEL_INPUTCONTROL_VIEW",null);
            // The as-cast leaves mInputControlView null instead of throwing if the shown panel is
            // not an InputControlView.
            mInputControlView = mView as InputControlView;
        }

        public override void Init()
        {
            base.Init();

            PanelEventsCenter.sNotifier.Regist("PANEL_INPUTSETTING_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_INPUTSETTING_CLOSE", OnClose);
        }

        public override void Remove()
        {
            PanelEventsCenter.sNotifier.Remove("PANEL_INPUTSETTING_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_INPUTSETTING_CLOSE", OnClose);
        }

        #region UIPanelLogic 监听
        void OnOpen(ref EventArguments e)
        {
            Active();
        }

        void OnClose(ref EventArguments e)
        {
            UIPanelManager.DestroyPanel(mView);
        }
        #endregion
    }
}
