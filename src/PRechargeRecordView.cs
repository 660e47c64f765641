/*
 * Drives a back-navigable panel built from the PRechargeRecordPanel prefab that can hold cell
 * views keyed by string. Init looks up the title bar's back button and InitEvent wires it.
 * Pressing that button hides this panel and asks the event center to open the person main panel.
 * On destroy, every cell view in the dictionary is destroyed before the dictionary is cleared and
 * dropped.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class PRechargeRecordView : BasePanelAdapter
    {
        public static string PanelName { get { return "PANEL_PRECHARGERECORD_VIEW"; } }

        private Button BackBt;
        public InputField UserInput;

        private XDictionary<string, PRechargeRecordCellView> mPRechargeRecordView = new XDictionary<string, PRechargeRecordCellView>();
        
        public PRechargeRecordView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/PresonUI/PRechargeRecordPanel");
            mPRechargeRecordView = new XDictionary<string, PRechargeRecordCellView>();
        }

        public override void Init()
        {
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
        }

        public override void InitEvent()
        {
            base.InitEvent();
            BackBt.onClick.AddListener(OnBackBt);
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Each held cell is destroyed first, because after Clear and the null assignment below
            // the cells can no longer be reached from here.
            foreach (KeyValuePair<string, PRechargeRecordCellView> pair in mPRechargeRecordView)
            {
                pair.Value.OnDestroy();
            }
            mPRechargeRecordView.Clear();
            mPRechargeRecordView = null;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PERSONMIAN_OPEN");
        }
    }
}
