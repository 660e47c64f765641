/*
 * Adapter for the password-success screen: a content panel at level 1 whose prefab path is set in
 * the constructor. Init finds the back and confirm buttons under Root by child path, and InitEvent
 * attaches their click handlers. Back plays the button sound, hides this panel and dispatches the
 * again-password open command with the current user id. Confirm plays the sound and dispatches the
 * login open command without hiding this panel.
 */
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class SuccsePasswordView: BasePanelAdapter
    {
        public static string PanelName { get { return "PANEL_SUCCSEPASSWORD_VIEW"; } }
        public SuccsePasswordView()
        {

            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/Login/SuccsePasswordPanel");
        }
        #region 组件
        //返回
        public Button BackBt;
        //确认
        public Button ConfirmBt;
        #endregion

        /// <summary>
        /// The button paths are relative to Root. InitEvent adds listeners to these fields, so Init
        /// has to run first.
        /// </summary>
        public override void Init()
        {
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
            ConfirmBt = GameObjectTool.GetChildUIScript<Button>(Root, "SuccsePasswordGO/ConfirmBt");
        }

        public override void InitEvent()
        {
            base.InitEvent();
            BackBt.onClick.AddListener(OnBackBt);
            ConfirmBt.onClick.AddListener(OnConfirmBt);
        }


        public override void OnHide()
        {
            base.OnHide();
        }
        public override void OnDestroy()
        {

        }
        public override void Dispose()
        {
            base.Dispose();
        }


        #region 按键触发事件

        void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_AGAINPASSWORD_VIEW_OPEN", TcpUserRequest.UserId);
        }

        void OnConfirmBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOGIN_VIEW_OPEN", null);
       }




        #endregion
    }
}
