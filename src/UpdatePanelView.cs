/*
 * Renders the update prompt as a tips panel with a title, scrollable content, confirm and cancel
 * buttons and a progress slider. Init looks up the child controls by path under Root, and
 * InitEvent wires the buttons to them, so Init has to run first. OnShow fills the texts from the
 * UpdatePanelParam, hides cancel for forced prompts and resets progress to 0%. UpdatePanelLogic
 * calls RefreshSlider and RefreshMsg as progress and messages arrive.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace MyopiaControl.Scripts
{
    public class UpdatePanelView : BasePanelAdapter
    {
        public static string PanelName { get { return "PANEL_UPDATE_VIEW"; } }
        public UpdatePanelView()
        {
            panelType = EPanelType.Tips;
            panelLevel = 1;
            SetPanelPrefabPath("UI/M_Prefabs/UpdatePanel");
        }

        UpdatePanelParam mUpdatePanelParam;
        Text mTitleText;
        Text mContentText;
        Button mBtnSure;
        Button mBtnCancle;
        Slider mSlider;
        Text mSliderTx;
        public override void Init()
        {
            // These paths must match the hierarchy of the UpdatePanel prefab.
            mTitleText = GameObjectTool.GetChildUIScript<Text>(Root, "DownText");
            mContentText = GameObjectTool.GetChildUIScript<Text>(Root, "Scroll View/Viewport/Content/ContentText");
            mBtnSure = GameObjectTool.GetChildUIScript<Button>(Root, "group/SureButton");
            mBtnCancle = GameObjectTool.GetChildUIScript<Button>(Root, "group/CancelButton");
            mSlider = GameObjectTool.GetChildUIScript<Slider>(Root, "Slider");
            mSliderTx = GameObjectTool.GetChildUIScript<Text>(Root, "Slider/text");
        }

        public override void InitEvent()
        {
            base.InitEvent();
            mBtnSure.onClick.AddListener(OnSure);
            mBtnCancle.onClick.AddListener(OnCancel);
        }

        public override void OnShow()
        {
            mUpdatePanelParam = m_params as UpdatePanelParam;
            GameObjectTool.SetText(mTitleText, mUpdatePanelParam.Title);
            GameObjectTool.SetText(mContentText, mUpdatePanelParam.Content);
            Logger.Log("mUpdatePanelParam.Content:" + mUpdatePanelParam.Content);
            // Cancel is shown only for prompts that are not forced; a forced prompt can only be
            // confirmed.
            mBtnCancle.gameObject.SetActive(!mUpdatePanelParam.IsFoce);
            mSlider.value = 0;
            GameObjectTool.SetText(mSliderTx, string.Format("0%"));
        }

        void OnSure()
        {

            SourceManager.Instance.PlayButtonAudio();
            if (mUpdatePanelParam.OnSure != null)
            {
                mUpdatePanelParam.OnSure();
            }
            // Hiding both buttons after the callback keeps this panel from firing the callback
            // again or being cancelled; after that, only the slider and texts change.
            mBtnSure.gameObject.SetActive(false);
            mBtnCancle.gameObject.SetActive(false);
        }

        public void RefreshSlider(float pec)
        {
            mSlider.value = pec;
            // The label is pec times 100 with up to two decimals: 0.4567 gives "45.67%" and 0.5
            // gives "50%".
            GameObjectTool.SetText(mSliderTx, string.Format("{0}%", (pec * 100).ToString("0.##")));
        }

        /// <summary>
        /// Only the texts change and progress restarts at 0%; the stored parameter and the button
        /// visibility stay as they were.
        /// </summary>
        public void RefreshMsg(UpdatePanelParam param)
        {
            GameObjectTool.SetText(mTitleText, param.Title);
            GameObjectTool.SetText(mContentText, param.Content);
            mSlider.value = 0;
            GameObjectTool.SetText(mSliderTx, string.Format("0%"));
        }

        void OnCancel()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
            // Cancelling hides the panel and then reports the update check as complete with the
            // value 0.
            PanelEventsCenter.sNotifier.DispatchCmdInt("CHECK_UPDATE_COMPLETE", 0);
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
