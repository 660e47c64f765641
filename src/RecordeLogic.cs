/*
 * Opens the record screen for one player, which has training, check and recharge tabs.
 * RecordeViewMod carries the player and the tab to start on. RecordeLogic shows RecordeView with
 * it on the open event and hides it on the close event. When the server answers a people-info
 * request with PEOPLEINFO_SUC, the player is looked up by id and the training record panel is
 * opened for them.
 */
using MyopiaControl.Scripts;
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    public class RecordeViewMod
    {
        /// <summary>
        /// These values are used as indexes into RecordeView's toggle array, so their order must
        /// match the order of the toggles under toggleGroup.
        /// </summary>
        public enum PageNum
        {
            TrainPage=0,
            CheckPage=1,
            RechargePage=2,
        }

        public PlayerUnit Player { get; private set; }
        public PageNum PageIdx { get; private set; }

        public RecordeViewMod(PlayerUnit player, PageNum pageIdx)
        {
            Player = player;
            PageIdx = pageIdx;
        }
    }
    public class RecordeLogic : BasePanelLogic
    {
        RecordeViewMod mParam;
        public static E_LogicSceneType LogicType { get { return E_LogicSceneType.Hall; } }
        public RecordeLogic() : base(E_LogicName.RecordLogic) { }
        public override void Active()
        {
            base.Active();
            mView = UIPanelManager.ShowPanel(this, RecordeView.PanelName, mParam);
        }
        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_USERRECORD_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Regist(PanelEvents.PANEL_USERRECORD_CLOSE, OnClose);
        }
        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_USERRECORD_OPEN, OnOpen);
            PanelEventsCenter.sNotifier.Remove(PanelEvents.PANEL_USERRECORD_CLOSE, OnClose);
        }
        public override void InitEvent()
        {
            base.InitEvent();
            InnerNetBridge.Instance.Regist((int)CMD.PEOPLEINFO_SUC, OnPeopelInfoSuc);
        }
        public override void RemoveEvent()
        {
            base.RemoveEvent();
            InnerNetBridge.Instance.Remove((int)CMD.PEOPLEINFO_SUC, OnPeopelInfoSuc);
        }

        private void OnPeopelInfoSuc(Resp resp)
        {
            uint peopelId = (resp.model as Model_cmd_peopleinfo_suc).peopleid;
            // An id that is not in PlayerDic is dropped without notice, and no training record
            // panel opens.
            if (UserManager.PlayerDic.ContainsKey(peopelId))
            {
                var player = UserManager.PlayerDic[peopelId];
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_USERTRIANRECORD_OPEN, player);
            }
               
        }

        void OnOpen(ref EventArguments e)
        {
            // A parameter of any other type leaves mParam null, and RecordeView then starts on tab
            // 0.
            mParam = e.param as RecordeViewMod;
            Active();
        }
        void OnClose(ref EventArguments e)
        {
            UIPanelManager.HidePanel(mView, true);
        }
    }
}
