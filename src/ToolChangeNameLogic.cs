/*
 * Opens the tool rename panel by name when the open command arrives, passing it an optional
 * BluetoothDeviceSelfNameData, and hides it on the close command. Init registers the two command
 * handlers and Remove unregisters them.
 */
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    public class ToolChangeNameLogic : BasePanelLogic
    {
        public ToolChangeNameLogic() : base(E_LogicName.ToolChangeNameLogic)
        {
        }

        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }
        private BluetoothDeviceSelfNameData mParam;
        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, "PANEL_TOOLCHANGENAME_VIEW", mParam);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_TOOLCHANGENAME_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_TOOLCHANGENAME_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_TOOLCHANGENAME_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_TOOLCHANGENAME_CLOSE", OnClose);
        }

        void OnOpen(ref EventArguments e)
        {
            // mParam is overwritten on every open: a missing param or one of another type both
            // leave it null, so a device from an earlier open is never passed on.
            if(e.param != null)
            {
                mParam = e.param as BluetoothDeviceSelfNameData;
            }
            else
            {
                mParam = null;
            }
            Active();
        }

        void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView);
        }
    }
}
