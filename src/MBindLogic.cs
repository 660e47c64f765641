/*
 * Controls the bind panel from the hall. It listens for panel open and close commands and for the
 * people-list network response. An open command stores the optional BindViewParam and shows the
 * panel with it, and a close command hides the view. Each people-list response goes to UserManager
 * when it holds people, and is then forwarded to the shown view.
 */
using MyopiaControl.Scripts;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 绑定用户界面逻辑类
    /// </summary>
    public class MBindLogic : BasePanelLogic
    {
        /// <summary>
        /// Holds the parameter from the last open command. It is reset to null when a command
        /// carries none, so a previous caller's callback is not reused.
        /// </summary>
        private BindViewParam mParam = null;

       
        public MBindLogic() : base(E_LogicName.MBindLogic) { }

        public static E_LogicSceneType LogicType => E_LogicSceneType.Hall;

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, "PANEL_CONTROLBIND_VIEW", mParam);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_CONTROLBIND_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_CONTROLBIND_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();

            PanelEventsCenter.sNotifier.Remove("PANEL_CONTROLBIND_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_CONTROLBIND_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            InnerNetBridge.Instance.Regist(NetProtocols.cmd_peoplelist_over, OnPeopelListOver);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            InnerNetBridge.Instance.Remove(NetProtocols.cmd_peoplelist_over, OnPeopelListOver);
        }

        private void OnPeopelListOver(Resp resp)
        {
            // A response whose model is not a people-list result is ignored.
            Model_cmd_peoplelist_over model = resp.model as Model_cmd_peoplelist_over;
            if (model == null)
            {
                return;
            }
            // Players are registered only for non-empty results. The view still refreshes below,
            // so an empty search can show its not-found text.
            if(model.totalnum!=0 && model.itemList.Count > 0)
            {
                UserManager.AddPlayer(model);
            }
            if (mView != null)
            {
                (mView as MBindView).RefreshList(model);
            }
        }

        private void OnOpen(ref EventArguments e)
        {
            if (e.param != null)
            {
                mParam = e.param as BindViewParam;
            }
            else
            {
                mParam = null;
            }
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView,true);
        }
    }

    
}
