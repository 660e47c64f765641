/*
 * Runs the login screen. Init listens for open and close commands, and InitEvent listens for
 * update-check, version and login-result events. An update check that completes with result 0 must
 * also start Bluetooth before the view is activated; if Bluetooth fails, the only way out is a tip
 * whose button quits the app. A login success destroys the login panel and opens the common
 * control panel on the user manager. A login failure clears the stored login details in the view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class LoginLogic : BasePanelLogic
    {
        private LoginView mLoginView;
        public LoginLogic() : base(E_LogicName.LoginLogic) { }

        public static E_LogicSceneType LogicType
        {
            get { return E_LogicSceneType.Hall; }
        }

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, "PANEL_LOGIN_VIEW");
            // The typed reference is null if the shown panel is not a LoginView; OnLogonFialed
            // checks for this before using it.
            mLoginView = mView as LoginView;
        }

        /// <summary>逻辑初始化</summary>
        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_LOGIN_VIEW_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_LOGIN_VIEW_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            PanelEventsCenter.sNotifier.Regist("CHECK_UPDATE_COMPLETE", OnComplete);
            PanelEventsCenter.sNotifier.Regist("UPDATE_LOCAL_VERSION", OnUpdateVersion);
            PanelEventsCenter.sNotifier.Regist("LOGIN_SUCCESS", OnLogonScuess);
            PanelEventsCenter.sNotifier.Regist("LOGIN_FAILED", OnLogonFialed);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            PanelEventsCenter.sNotifier.Remove("CHECK_UPDATE_COMPLETE", OnComplete);
            PanelEventsCenter.sNotifier.Remove("UPDATE_LOCAL_VERSION", OnUpdateVersion);
            PanelEventsCenter.sNotifier.Remove("LOGIN_SUCCESS", OnLogonScuess);
            PanelEventsCenter.sNotifier.Remove("LOGIN_FAILED", OnLogonFialed);
        }

        private void OnUpdateVersion(ref EventArguments ea)
        {
            // Version updates reach the view only while the panel exists.
            if (mView != null)
            {
                (mView as LoginView).OnUpdateVersion();
            }
        }

        /// <summary>移除所有事件监听</summary>
        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_LOGIN_VIEW_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_LOGIN_VIEW_CLOSE", OnClose);
        }

        private void OnComplete(ref EventArguments ea)
        {
            // The parameter is converted from an IntValue to an int. Any result other than 0 leads
            // to no action in this handler.
            var result = (int)(ea.param as IntValue);
            if (result == 0)
            {
                // NetSocketHelper.PreReLogin dispatches this event with 0, so returning to login
                // after a network failure also runs Bluetooth initialisation again.
                if (Bluetooth.Instance.InitBluetooth())
                {
                    if (mView != null)
                    {
                        (mView as LoginView).OnActive(result);
                    }
                }
                else
                {
                    // The tip's only button calls OnInitBluetoothFail, so the app cannot continue
                    // without Bluetooth.
                    var param = TipPanelParam.Get().Init("失败", "初始化蓝牙失败，请确认设备蓝牙功能运行正常", "退出", OnInitBluetoothFail);
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
                }
            }
        }

        private void OnInitBluetoothFail()
        {
            GameControl.Instance.AppQuit();
        }

        private void OnLogonFialed(ref EventArguments ea)
        {
            if (mLoginView != null)
            {
                mLoginView.ClearPreLoginInfo();
            }
        }


        private void OnLogonScuess(ref EventArguments ea)
        {
            // The login panel is destroyed, not just hidden, before the control panel opens.
            UIPanelManager.DestroyPanel(mView);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_CONTROLCOMMON_OPEN", new ControlCommonParame(CONTROL_ENUM.UserManager));
        }

        private void OnLogonSqueeze(Resp resp)
        {
            string content = "账号在另一台设备上登录已被挤下线";
            var param = TipPanelParam.Get().Init("提示", content, "确认", () =>
            {
            });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
        }

        private void OnOpen(ref EventArguments e)
        {
            // Besides the open command from other panels, NetSocketHelper.PreReLogin also reaches
            // this after it destroys all panels.
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.DestroyPanel(mView);
        }
    }
}
