/*
 * Shows and hides the recharge-record panel when the PANEL_PRECHARGERECORD_OPEN and CLOSE
 * commands, registered in Init and removed in Remove, arrive. It subscribes to no network replies
 * and keeps no typed view reference.
 */
using Renci.SshNet;
using System.Collections.Generic;
using System.IO.Ports;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class PRechargeRecordLogic : BasePanelLogic
    {
        #region 成员与构造

        public PRechargeRecordLogic() : base(E_LogicName.PRechargeRecordLogic)
        {

        }

        #endregion


        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }

        /// <summary>
        /// 激活
        /// </summary>
        public override void Active()
        {
            base.Active();
            // The panel is looked up by a literal string, which has to match the name the
            // recharge-record view is registered under.
            mView = UIPanelManager.ShowPanel(this, "PANEL_PRECHARGERECORD_VIEW");
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_PRECHARGERECORD_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_PRECHARGERECORD_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_PRECHARGERECORD_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_PRECHARGERECORD_CLOSE", OnClose);
        }
        #region 事件执行

        /// <summary>
        /// 打开面板
        /// </summary>
        /// <param name="e"></param>
        private void OnOpen(ref EventArguments e)
        {
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            // Hides whatever view the last Active stored in mView.
            UIPanelManager.HidePanel(mView);
        }
        #endregion
    }
}
