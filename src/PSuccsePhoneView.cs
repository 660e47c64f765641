/*
 * Shows the SuccsePhonePanel prefab with two back buttons that leave it for different panels. The
 * title bar button hides this panel and asks for the change-new-phone panel. The button nested
 * under SuccsePhoneGo hides it and asks for the person main panel. Init must find SuccsePhoneGo
 * before looking up the nested button, because that lookup searches beneath it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class PSuccsePhoneView : BasePanelAdapter
    {
        public static string PanelName { get { return "PANEL_PSUCCSEPHONE_VIEW"; } }

        private GameObject SuccsePhoneGo;

        private Button BackBtSon;
        private Button BackBt;
        public PSuccsePhoneView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/PresonUI/SuccsePhonePanel");
        }

        public override void Init()
        {
            SuccsePhoneGo = GameObjectTool.FindChildObj(Root, "SuccsePhoneGo");
            // Searched under SuccsePhoneGo rather than Root, so this line depends on the lookup
            // just above.
            BackBtSon = GameObjectTool.GetChildUIScript<Button>(SuccsePhoneGo, "BackBt");
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
        }


        public override void InitEvent()
        {
            base.InitEvent();
            BackBtSon.onClick.AddListener(OnBackBtSon);
            BackBt.onClick.AddListener(OnBackBt);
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
        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PCHANGENEWPHONE_OPEN");
        }
        private void OnBackBtSon()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PERSONMIAN_OPEN");
        }

    }

}
