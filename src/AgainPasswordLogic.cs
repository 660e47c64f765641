/*
 * Drives the screen where a user sets a new password. An open event carrying a user id stores that
 * id, passes it to TcpUserRequest and shows the panel. While its network events are registered,
 * the server's change-password success reply hides the panel and opens the success panel. The
 * close event only hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class AgainPasswordLogic : BasePanelLogic
    {
        public uint userid;
        public AgainPasswordLogic() : base(E_LogicName.AgainPasswordLogic) { }

        public static E_LogicSceneType LogicType
        {
            get { return E_LogicSceneType.Hall; }
        }

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, "PANEL_AGAINPASSWORD_VIEW");
        }
        public override void InitEvent()
        {
            base.InitEvent();
            // This registration pairs with the removal in RemoveEvent, so the success handler is
            // attached only between those two calls.
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_changepwd_suc, OnChangePassword);
        }
        public override void RemoveEvent()
        {
            base.RemoveEvent();
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_changepwd_suc, OnChangePassword);
        }
        private void OnChangePassword(Resp obj) 
        {
            _ = obj.model;
            UIPanelManager.HidePanel(mView, true);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_SUCCSEPASSWORD_VIEW_OPEN", null);
        }

        #region 初始化
        /// <summary>逻辑初始化</summary>
        public override void Init()
        {
            base.InitEvent();
            PanelEventsCenter.sNotifier.Regist("PANEL_AGAINPASSWORD_VIEW_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_AGAINPASSWORD_VIEW_CLOSE", OnClose);
        }
        /// <summary>移除所有事件监听</summary>
        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_AGAINPASSWORD_VIEW_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_AGAINPASSWORD_VIEW_CLOSE", OnClose);
        }
        #endregion

        private void OnOpen(ref EventArguments e)
        {
            // The event parameter must be a boxed uint; unboxing any other type, even another
            // integer type, throws InvalidCastException.
            userid = (uint)e.param;
            Logger.Log("open.userid" + ((uint)e.param).ToString());
            // The id is handed to TcpUserRequest before Active shows the panel, so it is set
            // before the user can confirm a new password.
            TcpUserRequest.SetUserId(userid);
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView, true);
        }
    }
}
