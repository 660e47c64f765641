/*
 * Renders a TipPanelParam as a popup with a title, content, optional sure and cancel buttons and a
 * close button. Each time the popup appears, OnShow copies the param's text, alignment and size
 * into the prefab's widgets and shows each button only when its callback exists. Sure runs OnSure,
 * while cancel or close runs OnCancle; either click then hides the popup, and OnHide returns the
 * param to the pool.
 */
using LitJson;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class TipPanelView : BasePanelAdapter
    {
        private TipPanelParam mTipPanelParam;


        private Text mTitleText;
        private Text mContentText;
        private RectTransform mBg;
        private Button mBtnSure;
        private Button mBtnCancle;
        private Button mBtnClose;


        private Text mBtnSureText;
        private Text mBtnCancleText;

        public static string PanelName { get { return "PANEL_TIP_VIEW"; } }
        public TipPanelView()
        {
            panelType = EPanelType.Tips;
            panelLevel = 1;
            SetPanelPrefabPath("UI/Prefabs/TipPanel");
        }

        public override void Init()
        {
            mTitleText = GameObjectTool.GetChildUIScript<Text>(Root, "BgUpFrame/Title");
            mContentText = GameObjectTool.GetChildUIScript<Text>(Root, "BgUpFrame/ContentText");
            mBg= GameObjectTool.GetChildUIScript<RectTransform>(Root, "BgUpFrame");
            mBtnSure = GameObjectTool.GetChildUIScript<Button>(Root, "BgUpFrame/group/SureButton");
            mBtnCancle = GameObjectTool.GetChildUIScript<Button>(Root, "BgUpFrame/group/CancelButton");
            mBtnSureText= GameObjectTool.GetChildUIScript<Text>(Root, "BgUpFrame/group/SureButton/Text");
            mBtnCancleText= GameObjectTool.GetChildUIScript<Text>(Root, "BgUpFrame/group/CancelButton/Text");
            mBtnClose = GameObjectTool.GetChildUIScript<Button>(Root, "BgUpFrame/CloseButton");
        }

        public override void InitEvent()
        {
            base.InitEvent();
            mBtnSure.onClick.AddListener(OnSure);
            mBtnCancle.onClick.AddListener(OnCancel);
            // Close shares the cancel handler, so it also runs OnCancle and is shown only when
            // that callback is set.
            mBtnClose.onClick.AddListener(OnCancel);
        }

        public override void OnShow()
        {
            // Precondition: m_params must be a TipPanelParam, since every following line reads
            // from it.
            mTipPanelParam = m_params as TipPanelParam;
            GameObjectTool.SetText(mTitleText, mTipPanelParam.Title);
            GameObjectTool.SetText(mContentText, mTipPanelParam.Content);
            // Values outside 1 to 9, including the 0 written by a pool reset, match no case and
            // leave the anchor from the previous showing or the prefab.
            switch (mTipPanelParam.alignment)
            {
                case 1:
                    mContentText.alignment= TextAnchor.MiddleLeft;
                    break;
                case 2:
                    mContentText.alignment = TextAnchor.MiddleRight;
                    break;
                case 3:
                    mContentText.alignment = TextAnchor.MiddleCenter;
                    break;
                case 4:
                    mContentText.alignment = TextAnchor.UpperLeft;
                    break;
                case 5:
                    mContentText.alignment = TextAnchor.UpperRight;
                    break;
                case 6:
                    mContentText.alignment = TextAnchor.UpperCenter;
                    break;
                case 7:
                    mContentText.alignment = TextAnchor.LowerLeft;
                    break;
                case 8:
                    mContentText.alignment = TextAnchor.LowerRight;
                    break;
                case 9:
                    mContentText.alignment = TextAnchor.LowerCenter;
                    break;
            }
            // Resizes the BgUpFrame background; with the default overloads it becomes 800 by 500.
            mBg.sizeDelta = mTipPanelParam.Size;
            GameObjectTool.SetText(mBtnSureText, mTipPanelParam.SureBtnStr);
            GameObjectTool.SetText(mBtnCancleText, mTipPanelParam.CancleBtnStr);
            // Example: Init(title, content, label, action) sets only OnSure, so the sure button
            // shows while cancel and close stay hidden; with no callbacks none of the three
            // buttons shows.
            mBtnSure.gameObject.SetActive(mTipPanelParam.OnSure != null);
            mBtnCancle.gameObject.SetActive(mTipPanelParam.OnCancle != null);
            mBtnClose.gameObject.SetActive(mTipPanelParam.OnCancle != null);

        }

        void OnSure()
        {
            SourceManager.Instance.PlayButtonAudio();
            // The callback runs before HidePanel is called, while the param still holds the values
            // it was shown with.
            if (mTipPanelParam.OnSure != null)
                mTipPanelParam.OnSure();
            UIPanelManager.HidePanel(this);
        }


        void OnCancel()
        {
            SourceManager.Instance.PlayButtonAudio();
            if (mTipPanelParam.OnCancle != null)
                mTipPanelParam.OnCancle();
            UIPanelManager.HidePanel(this);
        }


        public override void OnHide()
        {
            base.OnHide();
            // After Put the param is reset and may be handed out by Get again, but mTipPanelParam
            // still references it, so it must not be read once the popup hides.
            TipPanelParam.Put(mTipPanelParam);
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
