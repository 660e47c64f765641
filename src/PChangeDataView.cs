/*
 * Panel for editing the user name. OnShow fills the input with UserManager.UserName, and Confirm
 * sends an update request that PChangeDataLogic finishes when the server reports success. The
 * panel stays open after sending, because the logic hides it on success. Back hides it and opens
 * the person main panel again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class PChangeDataView : BasePanelAdapter
    {
        private GameObject PChangeDataGo;
        /// <summary>
        /// Public because PChangeDataLogic reads its text when the success reply arrives.
        /// </summary>
        public InputField UserNameInput;
        private Button ConfirmBt;
        private Button BackBt;
        private Text NameUsedTx;

        public static string PanelName
        {
            get { return "PANEL_PCHANGEDATA_VIEW"; }
        }

        public PChangeDataView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/PresonUI/PChangeDataPanel");
        }

        public override void Init()
        {
            PChangeDataGo = GameObjectTool.FindChildObj(Root, "PChangeDataGo");
            UserNameInput = GameObjectTool.GetChildUIScript<InputField>(Root, "PChangeDataGo/UserNameInput");
            ConfirmBt = GameObjectTool.GetChildUIScript<Button>(Root, "PChangeDataGo/ConfirmBt");
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
        }


        public override void OnShow()
        {
            base.OnShow();

            // The field is filled again on every show, so an unsent edit from an earlier visit is
            // thrown away.
            UserNameInput.text = UserManager.UserName;
        }

        public override void InitEvent()
        {
            base.InitEvent();

            ConfirmBt.onClick.AddListener(OnConfirmBt);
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

        private void OnConfirmBt()
        {
            SourceManager.Instance.PlayButtonAudio();

            string userName = UserNameInput.text;
            // Empty or whitespace-only input and an unchanged name both return quietly, with no
            // request and no message. For example, "  " or the current name does nothing beyond
            // playing the click sound.
            if(string.IsNullOrWhiteSpace(userName))return;
            if(userName== UserManager.UserName) return;
            else
            {

                new REQ_cmd_updateusername_req( userName).Send();
            }
        }

        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this);
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_PERSONMIAN_OPEN);
        }
    }
}
