/*
 * Runs the change-phone-number step. It shows or hides its panel when the
 * PANEL_PCHANGENEWPHONE_OPEN and CLOSE commands arrive, and it reacts to two server replies. A
 * verification-code reply goes to the view, which keeps the code for its own check. An
 * update-success reply saves the typed number in UserManager, hides the panel and opens the
 * success panel. Handlers registered in Init and InitEvent are removed with the same delegates in
 * Remove and RemoveEvent.
 */
using Renci.SshNet;
using System.Collections.Generic;
using System.IO.Ports;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class PChangeNewPhoneLogic : BasePanelLogic
    {
        #region 成员与构造

        PChangeNewPhoneView mPChangePhoneView;


        public PChangeNewPhoneLogic() : base(E_LogicName.PChangeNewPhoneLogic)
        {

        }
        #endregion



        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }

        public override void Active()
        {
            base.Active();
            // ShowPanel returns the base view, and the cast keeps a typed reference. Both network
            // handlers read that reference, so they depend on Active having run at least once.
            mView = UIPanelManager.ShowPanel(this, PChangeNewPhoneView.PanelName);
            mPChangePhoneView = mView as PChangeNewPhoneView;
            // Turns on per-frame updating for this logic; the resend countdown in the view's
            // Update only moves while it is ticked.
            SetIsNeedUpdate(true);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_PCHANGENEWPHONE_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_PCHANGENEWPHONE_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_telphonecode_suc, OnTelphoneCodeSuc);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_updateusertel_suc, OnChangeTelPhone);
        }

        public override void RemoveEvent()
        {
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_telphonecode_suc, OnTelphoneCodeSuc);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_updateusertel_suc, OnChangeTelPhone);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_PCHANGENEWPHONE_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_PCHANGENEWPHONE_CLOSE", OnClose);
        }

        private void OnChangeTelPhone(Resp obj)
        {
            // The new number comes from the input field, not from the response; OnConfirmBt only
            // sends the request when that field equals the number the code was sent to.
            UserManager.ChangeTelPhone(mPChangePhoneView.TelephoneInput.text);
            UIPanelManager.HidePanel(mView);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PSUCCSEPHONE_OPEN", null);
        }

        private void OnTelphoneCodeSuc(Resp resp)
        {
            Model_cmd_telphonecode_suc model = resp.model as Model_cmd_telphonecode_suc;
            mPChangePhoneView.SetTelphoneCode(model);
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
