/*
 * Handles the change-password panel and the server's answer to a password update. The open and
 * close commands show or hide the view. InitEvent subscribes to the success and error replies, and
 * RemoveEvent unsubscribes the same delegates. On success the new password is stored in
 * UserManager from the view's input field, and a tip leads back to the person main panel. On error
 * only the wrong-original-password case is reported to the user.
 */
using Renci.SshNet;
using System.Collections.Generic;
using System.IO.Ports;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class PChangePasswordLogic : BasePanelLogic
    {
        #region 成员与构造

        /// <summary>
        /// 逻辑所需面板
        /// </summary>
        private PChangePasswordView mPChangePasswordView;
        public PChangePasswordLogic() : base(E_LogicName.PChangePasswordLogic)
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
            mView = UIPanelManager.ShowPanel(this, PChangePasswordView.PanelName);
            // Kept as a typed reference so the reply handlers can read the view's inputs; those
            // handlers depend on Active having run.
            mPChangePasswordView = mView as PChangePasswordView;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_PCHANGEPASSWORD_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_PCHANGEPASSWORD_CLOSE", OnClose);
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        public override void InitEvent()
        {
            base.InitEvent();
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_updateuserpwd_suc, OnUpdateuserpwdSuc);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_updateuserpwd_err, OnUpdateuserpwdFailed);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_updateuserpwd_suc, OnUpdateuserpwdSuc);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_updateuserpwd_err, OnUpdateuserpwdFailed);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_PCHANGEPASSWORD_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_PCHANGEPASSWORD_CLOSE", OnClose);
        }

        private void OnUpdateuserpwdSuc(Resp obj)
        {
            Model_cmd_updateuserpwd_suc model = obj.model as Model_cmd_updateuserpwd_suc;
            UIPanelManager.HidePanel(mPChangePasswordView);
            // The stored password is read from the view's input field, not from the reply; the
            // view empties that field only in its OnShow.
            UserManager.ChangePassword(mPChangePasswordView.NewPasswordInput.text);
            TipPanelParam param = TipPanelParam.Get().Init("提示", "修改密码成功", "确认", () =>
            {
                // The person main panel opens only when the tip's confirm callback runs, not when
                // the reply arrives.
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PERSONMIAN_OPEN", null);
            });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
        }

        private void OnUpdateuserpwdFailed(Resp obj)
        {
            Model_cmd_updateuserpwd_err model = obj.model as Model_cmd_updateuserpwd_err;

            //原密码错误
            if (model.szDescribe == 1)
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "原始密码错误", "确认", () =>
                 {
                 });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
            }
        }

        private void OnChangePasswordSuccess(string data)
        {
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
            UIPanelManager.HidePanel(mView);
        }
        #endregion
    }
}
