/*
 * Drives an update prompt panel that may appear in any scene. UpdatePanelParam carries the title,
 * the content, whether the prompt is forced and an optional confirm callback. UpdatePanelLogic
 * subscribes to open and close in Init and to slider and message updates in InitEvent, and removes
 * each subscription in the matching Remove method. An open command stores its parameter and shows
 * UpdatePanelView with it. Update commands are passed on to that view once it exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class UpdatePanelParam
    {
        public string Title { get; private set; }
        public string Content { get; private set; }
        /// <summary>
        /// When true, the view hides its cancel button, so the prompt can only be confirmed.
        /// </summary>
        public bool IsFoce { get; private set; }
        public Action OnSure { get; private set; }
        public UpdatePanelParam(string title, string content, bool isFoce, Action onSure = null)
        {
            Title = title;
            Content = content;
            IsFoce = isFoce;
            OnSure = onSure;
        }

        /// <summary>
        /// Gives a prompt that is not forced and has no callback, the same as passing false and
        /// leaving out onSure.
        /// </summary>
        public UpdatePanelParam(string title, string content)
        {
            Title = title;
            Content = content;
            IsFoce = false;
            OnSure = null;
        }
    }

    public class UpdatePanelLogic : BasePanelLogic
    {
        public UpdatePanelLogic() : base(E_LogicName.UpdatePanelLogic)
        {

        }
        public static E_LogicSceneType LogicType
        {
            get
            {
                return E_LogicSceneType.All;
            }
        }

        //是需要检测网络还是强制使用的需求
        private UpdatePanelParam param;

        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, UpdatePanelView.PanelName, param);
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_UPDATE_OPEN", OnOpen); ;
            PanelEventsCenter.sNotifier.Regist("PANEL_UPDATE_CLOSE", OnClose);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_UPDATE_OPEN", OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_UPDATE_CLOSE", OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            PanelEventsCenter.sNotifier.Regist("PANEL_UPDATE_SLIDER", OnUpdateSlider);
            PanelEventsCenter.sNotifier.Regist("PANEL_UPDATE_MSG", OnUpdateMsg);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            PanelEventsCenter.sNotifier.Remove("PANEL_UPDATE_SLIDER", OnUpdateSlider);
            PanelEventsCenter.sNotifier.Remove("PANEL_UPDATE_MSG", OnUpdateMsg);
        }

        private void OnOpen(ref EventArguments e)
        {
            // A missing or wrongly typed parameter leaves the panel unshown, but the field is
            // still overwritten with null.
            param = e.param as UpdatePanelParam;
            if (param == null)
            {
                return;
            }
            this.Active();
        }

        private void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView, true);
        }

        private void OnUpdateSlider(ref EventArguments ea)
        {
            // The param must be a boxed float, since a direct cast throws on anything else; it is
            // a 0–1 fraction, so 0.5 shows as 50%.
            float pec = (float)ea.param;
            // mView is null until the first Active, so progress that arrives earlier is dropped.
            if (mView != null)
                ((UpdatePanelView)mView).RefreshSlider(pec);
        }

        private void OnUpdateMsg(ref EventArguments ea)
        {
            // This local shadows the field, so a message update does not change what the next open
            // shows.
            UpdatePanelParam param = ea.param as UpdatePanelParam;
            if (mView != null)
                ((UpdatePanelView)mView).RefreshMsg(param);
        }

    }
}
