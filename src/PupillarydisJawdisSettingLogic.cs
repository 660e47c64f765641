/*
 * Opens and closes the PANEL_PJSETTING_VIEW panel in response to panel events, and passes the
 * PlayerUnit that arrives with the open event to the view. The open and close handlers are
 * registered in Init and removed in Remove. The change-success handler is registered in InitEvent
 * and removed in RemoveEvent. Each pair must stay matched, or a handler stays registered after its
 * panel is gone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class PupillarydisJawdisSettingLogic :BasePanelLogic
    {
        private PupillarydisJawdisSettingView mPJSettingView;

        /// <summary>
        /// Player delivered with the last open event; OnOpen sets it before Active so that the view
        /// receives it as its parameter.
        /// </summary>
        private PlayerUnit mPlayer;
        public PupillarydisJawdisSettingLogic()
            : base(E_LogicName.PupillarydisJawdisSettingLogic)
        { }

        public static E_LogicSceneType LogicType
        { 
            get { return E_LogicSceneType.Hall; }
        }
        
        public override void Active()
        {
            base.Active();
            // PopTopPanel receives mPlayer, so OnOpen must assign it first; the result is kept
            // both as the generic mView and as the typed view.
            mView = UIPanelManager.PopTopPanel(this,"PANEL_PJSETTING_VIEW",mPlayer);
            mPJSettingView = mView as PupillarydisJawdisSettingView;
        }

        /// <summary>
        /// 初始化基础方法，全局只调用一次
        /// </summary>
        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_PJSETTING_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_PJSETTING_CLOSE, OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            PanelEventsCenter.sNotifier.Regist(PanelEvents.EVENT_CHANGE_JP_SUCC, OnChangeJPSucc);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_PJSETTING_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_PJSETTING_CLOSE, OnClose);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.EVENT_CHANGE_JP_SUCC, OnChangeJPSucc);
        }

        /// <summary>
        /// Forwards the success event only while a typed view reference exists; otherwise the event
        /// is ignored.
        /// </summary>
        private void OnChangeJPSucc(ref EventArguments ea)
        {
            if (mPJSettingView != null)
            {
                mPJSettingView.ChangeJPSucc();
            }
        }

        private void OnOpen(ref EventArguments e)
        {
            mPlayer = e.param as PlayerUnit;
            Active();
        }

        private void OnClose(ref EventArguments e)
        {
            Logger.Log($"OnClose GameItemLogic {mView!=null}");
            // Destroys the panel instead of hiding it, unlike the tool panels that call HidePanel.
            UIPanelManager.DestroyPanel(mView);
        }
    }
}
