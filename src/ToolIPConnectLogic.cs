/*
 * Shows and hides the ToolIPConnectView panel in response to its open and close panel events. The
 * handlers are registered in Init and removed in Remove, so these two calls must run as a pair.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class ToolIPConnectLogic : BasePanelLogic
    {
        public ToolIPConnectLogic() : base(E_LogicName.ToolIPConnectLogic)
        {
            
        }

        public static E_LogicSceneType LogicType
        { 
            get { return E_LogicSceneType.Hall; }
        }

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, ToolIPConnectView.PanelName);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_TOOLIPCONNECT_OPEN,OnOpen);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_TOOLIPCONNECT_CLOSE,OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_TOOLIPCONNECT_OPEN,OnOpen);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_TOOLIPCONNECT_CLOSE,OnClose);
        }

        private void OnOpen(ref EventArguments e)
        {
            Active();
        }
        
        private void OnClose(ref EventArguments e)
        {
            // Hides the view kept by Active; the view also hides itself when it switches to the
            // Bluetooth or main panel.
            UIPanelManager.HidePanel(mView, true);
        }
    }
}
