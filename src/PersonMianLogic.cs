/*
 * Controls the person main panel, which the other panels return to by dispatching
 * PANEL_PERSONMIAN_OPEN. Init and Remove pair the open and close commands. InitEvent and
 * RemoveEvent pair the UPDATENAME_PERSON notification, which copies UserManager.UserName into the
 * view's name text so the shown name follows later changes.
 */
using Renci.SshNet;
using System.Collections.Generic;
using System.IO.Ports;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class PersonMianLogic : BasePanelLogic
    {
        #region 成员与构造

        /// <summary>
        /// 逻辑所需面板
        /// </summary>
        private PersonMianView mPersonMianView;
        public PersonMianLogic() : base(E_LogicName.PersonMianLogic)
        {

        }

        #endregion


        #region 游戏框架入口

        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }

        /// <summary>
        /// 激活
        /// </summary>
        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, PersonMianView.PanelName);
            // The typed reference is only set here, so UpdateName depends on Active having run
            // first.
            mPersonMianView = mView as PersonMianView;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_PERSONMIAN_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_PERSONMIAN_CLOSE", OnClose);
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        public override void InitEvent()
        {
            base.InitEvent();
            PanelEventsCenter.sNotifier.Regist("UPDATENAME_PERSON", UpdateName);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            PanelEventsCenter.sNotifier.Remove("UPDATENAME_PERSON", UpdateName);
        }

        public override void Remove()
        {
            PanelEventsCenter.sNotifier.Remove("PANEL_PERSONMIAN_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_PERSONMIAN_CLOSE", OnClose);
        }

        private void UpdateName(ref EventArguments ea)
        {
            // The name is read from UserManager, not from the event arguments, which this handler
            // does not use.
            mPersonMianView.mName.text = UserManager.UserName;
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
        #endregion
    }
}
