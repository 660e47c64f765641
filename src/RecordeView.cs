/*
 * Hosts the player record screen, where toggles switch between the training, check and recharge
 * sub-panels. Each toggle change becomes an open or close event for the matching sub-panel.
 * mCurPidx tracks the last opened tab so the back button can close it before hiding this panel.
 * OnShow picks the starting tab from RecordeViewMod; for the training tab it also requests the
 * player's info, and RecordeLogic opens the training record panel when that reply arrives.
 */
using MyopiaControl.Scripts;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class RecordeView : BasePanelAdapter
    {
        public static string PanelName => "PANEL_USERRECORD_VIEW";
        private Toggle[] mToggles;
        /// <summary>
        /// Index of the last opened tab, 0 until another tab is chosen. OnBackBt uses it to decide
        /// which sub-panel to close.
        /// </summary>
        private int mCurPidx;
        private PlayerUnit mPlayer;
        private bool mIsNeedRefPageView = false;

        public RecordeView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/UserManager/RecordPanel");
        }
        public override void Init()
        {
            // Toggle indexes follow GetComponentsInChildren order, which must line up with
            // RecordeViewMod.PageNum.
            mToggles = GameObjectTool.FindChildObj(Root, "toggleGroup").transform.GetComponentsInChildren<Toggle>();
        }

        public override void OnShow()
        {
            base.OnShow();

            RecordeViewMod mod = m_params as RecordeViewMod;
            // Without a RecordeViewMod the screen starts on tab 0, and mPlayer keeps the player
            // from the previous showing.
            int pageIdx = 0;
            if (mod != null)
            {
                mPlayer = mod.Player;
                pageIdx = (int)mod.PageIdx;
            }

            if (pageIdx == 0)
                new REQ_cmd_peopleinfo_req(mPlayer.Pid).Send();

            // Setting isOn on a toggle that is off fires onValueChanged, so OnToggleChange opens
            // the sub-panel and sets mCurPidx, and then the method returns. A toggle that is
            // already on fires nothing, so tabs 1 and 2 are opened directly here, while tab 0
            // relies on the people-info reply.
            if (!mToggles[pageIdx].isOn)
            {
                mToggles[pageIdx].isOn = true;
                return;
            }
            else
            {
                if (pageIdx == 1)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_USERCHECKRECORD_OPEN, mPlayer);
                }
                else if (pageIdx == 2)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_RECHARGERECORD_OPEN, mPlayer);
                }
                    
            }
       
            mCurPidx = pageIdx;
        }

   

        public override void InitEvent()
        {
            base.InitEvent();
            for (int i = 0; i < mToggles.Length; i++)
            {
                // The loop variable is copied so that each listener keeps its own index rather
                // than all of them seeing the final value of i.
                int idx = i;
                mToggles[i].onValueChanged.AddListener(arg0 =>
                {
                    OnToggleChange(idx, arg0);
                });
            }
            GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt").onClick.AddListener(OnBackBt);
        }

        private void OnToggleChange(int idx, bool arg0)
        {
            if (arg0)
            {
                if (idx == 0)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_USERTRIANRECORD_OPEN, mPlayer);
                    mCurPidx = idx;
                }
                else if (idx == 1)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_USERCHECKRECORD_OPEN, mPlayer);
                    mCurPidx = idx;
                }
                else if (idx == 2)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_RECHARGERECORD_OPEN, mPlayer);
                    mCurPidx = idx;
                }
            }
            else
            {
                // When a toggle turns off, the sub-panel for that index gets its close event, so a
                // tab switch that turns the old toggle off also closes its sub-panel.
                if (idx == 0)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_USERTRIANRECORD_CLOSE, null);
                }
                else if (idx == 1)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_USERCHECKRECORD_CLOSE, null);
                }
                else if (idx == 2)
                {
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_RECHARGERECORD_CLOSE, null);
                }
            }
        }

        void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            if (mCurPidx == 0)
            {
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_USERTRIANRECORD_CLOSE, null);
            }
            else if (mCurPidx == 1)
            {
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_USERCHECKRECORD_CLOSE, null);
            }
            else if (mCurPidx == 2)
            {
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_RECHARGERECORD_CLOSE, null);
            }
            
            // The tracked sub-panel is closed first so it does not stay open after this screen
            // hides.
            UIPanelManager.HidePanel(this, true);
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
    }
}
