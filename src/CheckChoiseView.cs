/*
 * Builds a panel where the user picks which checks to run for a player, sets their options and
 * order, and sends them as one exam request. Init looks up every widget by hierarchy path and
 * fills the dropdowns. InitEvent wires the handlers, and it relies on the fields that Init sets.
 * OnShow reads the PlayerUnit from the panel params and resets the widgets to defaults. Parent and
 * child toggle handlers keep the blend and eye-position groups consistent. OnCheck validates the
 * choices, packs the toggles, dropdown indices, sibling orders and bit masks into
 * REQ_cmd_peopleexam_req, then destroys the panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Content panel at level 1, loaded from the CheckChoisePanel prefab and shown with a
    /// PlayerUnit as its params.
    /// </summary>
    public class CheckChoiseView : BasePanelAdapter
    {
        Button mBackBt;
        // common
        Toggle mAdjustToggle;
        /// <summary>
        /// Top-level check toggles plus their sub-option toggles; the Litura, FailurePoint and
        /// RecoveryPoint toggles sit inside the Blend row and the Horizontal and Vertical toggles
        /// inside the EyePos row.
        /// </summary>
        Toggle mSimultaneousvisionToggle;
        Toggle mBlendToggle;
        Toggle mLituraToggle;
        Toggle mFailurePointToggle;
        Toggle mRecoveryPointToggle;
        Toggle mStereoToggle;
        Toggle mNraPraToggle;
        Toggle mEyePosToggle;
        Toggle mEyePosHorizontalToggle;
        Toggle mEyePosVerticalToggle;

        // 调节参数
        Text mTitleText;
        /// <summary>
        /// Share one option list; OnCheck sends OD's index as praAdjust, OS's as nraAdjust and OU's
        /// as nraPraAdjust, not the option text.
        /// </summary>
        Dropdown mODDropdown;
        Dropdown mOSDropdown;
        Dropdown mOUDropdown;
        Text mTipText;
        Toggle mPreAdjustToggle;
        Toggle mIsWatchDemoToggle;
        Button mConfirmBt;

        // 屈光状态选择
        Transform mAdjustLeft;
        /// <summary>
        /// Rows for the left eye, right eye and both eyes; OnCheck sends each row's current sibling
        /// index as its order, and OnShow restores that order from the player.
        /// </summary>
        Transform mAdjustRight;
        Transform mAdjustAll;

        Dropdown mAdjustTmDropdown;
        Dropdown mNearVisionDropdown;

        ScrollRect mScrollRect;
        VerticalLayoutGroup mVerticalLayoutGroup;
        /// <summary>
        /// The six check rows under the scroll Content; their child order is what GetSortString
        /// reports and what the up/down buttons and drag change.
        /// </summary>
        GameObject adjustGo;
        GameObject simultaneousvisionGo;
        GameObject eyePosGo;
        GameObject blendGo;
        GameObject stereoGo;
        GameObject nraPraGo;

        Button adjustUpBtn;
        Button adjustDownBtn;
        Button simultaneousvisionUpBtn;
        Button simultaneousvisionDownBtn;
        Button eyePosUpBtn;
        Button eyePosDownBtn;
        Button blendUpBtn;
        Button blendDownBtn;
        Button stereoUpBtn;
        Button stereoDownBtn;
        Button nraPraUpBtn;
        Button nraPraDownBtn;

        /// <summary>
        /// Given the three eye rows in Init.
        /// </summary>
        SwapPanel adjustTypeSwapPanel; // 屈光选择排序面板
        /// <summary>
        /// Given the six check rows in Init; its drag callbacks switch the scroll view and layout
        /// group off and back on.
        /// </summary>
        SwapPanel checkKindSwapPanel; // 检查项目排序面板
        /// <summary>
        /// Set only in OnShow from m_params; OnShow and OnCheck dereference it, so the panel must
        /// be shown with a PlayerUnit before Confirm is pressed.
        /// </summary>
        PlayerUnit mPlayer;

        public static string PanelName
        {
            get { return "PANEL_CHECKCHOISE_VIEW"; }
        }
        /// <summary>
        /// Fixes the panel type, level and prefab path before the prefab is loaded.
        /// </summary>
        public CheckChoiseView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/UserManager/CheckChoisePanel");
        }
        /// <summary>
        /// Every lookup is by child path under Root, so renaming or moving a node in the prefab
        /// makes that field null and breaks later calls.
        /// </summary>
        public override void Init()
        {
            mBackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
            mScrollRect = GameObjectTool.GetChildUIScript<ScrollRect>(Root, "Scroll View");

            mVerticalLayoutGroup = GameObjectTool.GetChildUIScript<VerticalLayoutGroup>(Root, "Scroll View/Viewport/Content");
            adjustGo = GameObjectTool.FindChildObj(Root, "Scroll View/Viewport/Content/Adjust");
            // Up and Down are looked up under each row, and the InitEvent handlers move the
            // button's parent, which is the row itself.
            adjustUpBtn = GameObjectTool.GetChildUIScript<Button>(adjustGo, "Up");
            adjustDownBtn = GameObjectTool.GetChildUIScript<Button>(adjustGo, "Down");
            mAdjustToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/Adjust/Toggle");
            mTitleText = GameObjectTool.GetChildUIScript<Text>(Root, "Scroll View/Viewport/Content/Adjust/AdjustParam/AdjustParamItem/TitleText");
            mODDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "Scroll View/Viewport/Content/Adjust/AdjustParam/AdjustParamItem/ODDropdown");
            mOSDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "Scroll View/Viewport/Content/Adjust/AdjustParam/AdjustParamItem/OSDropdown");
            mOUDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "Scroll View/Viewport/Content/Adjust/AdjustParam/AdjustParamItem/OUDropdown");
            mAdjustTmDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "Scroll View/Viewport/Content/Adjust/AdjustParam/AdjustParamItem/TmDropdown");
            mTipText = GameObjectTool.GetChildUIScript<Text>(Root, "Scroll View/Viewport/Content/Adjust/AdjustParam/AdjustParamItem/TipText");
            mPreAdjustToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/Adjust/AdjustParam/AdjustParamItem/PreAdjust");

            simultaneousvisionGo = GameObjectTool.FindChildObj(Root, "Scroll View/Viewport/Content/Simultaneousvision");
            simultaneousvisionUpBtn = GameObjectTool.GetChildUIScript<Button>(simultaneousvisionGo, "Up");
            simultaneousvisionDownBtn = GameObjectTool.GetChildUIScript<Button>(simultaneousvisionGo, "Down");
            mSimultaneousvisionToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/Simultaneousvision/Toggle");

            blendGo = GameObjectTool.FindChildObj(Root, "Scroll View/Viewport/Content/Blend");
            blendUpBtn = GameObjectTool.GetChildUIScript<Button>(blendGo, "Up");
            blendDownBtn = GameObjectTool.GetChildUIScript<Button>(blendGo, "Down");
            mBlendToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/Blend/Toggle");
            mLituraToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/Blend/Toggle/BlendChoiseItems/LituraTg");
            mFailurePointToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/Blend/Toggle/BlendChoiseItems/FailurePointTg");
            mRecoveryPointToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/Blend/Toggle/BlendChoiseItems/RecoveryPointTg");

            eyePosGo = GameObjectTool.FindChildObj(Root, "Scroll View/Viewport/Content/EyePos");
            stereoGo = GameObjectTool.FindChildObj(Root, "Scroll View/Viewport/Content/Stereo");
            nraPraGo = GameObjectTool.FindChildObj(Root, "Scroll View/Viewport/Content/NraPra");
            eyePosUpBtn = GameObjectTool.GetChildUIScript<Button>(eyePosGo, "Up");
            eyePosDownBtn = GameObjectTool.GetChildUIScript<Button>(eyePosGo, "Down");
            stereoUpBtn = GameObjectTool.GetChildUIScript<Button>(stereoGo, "Up");
            stereoDownBtn = GameObjectTool.GetChildUIScript<Button>(stereoGo, "Down");
            nraPraUpBtn = GameObjectTool.GetChildUIScript<Button>(nraPraGo, "Up");
            nraPraDownBtn = GameObjectTool.GetChildUIScript<Button>(nraPraGo, "Down");
            mStereoToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/Stereo/Toggle");
            mNraPraToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/NraPra/Toggle");
            mEyePosToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/EyePos/Toggle");
            mIsWatchDemoToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/Adjust/IsWatchDemo/Toggle");
            mNearVisionDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "Scroll View/Viewport/Content/NraPra/Toggle/NearVisionDropdown");
            mEyePosHorizontalToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/EyePos/Toggle/HorizontalTg");
            mEyePosVerticalToggle = GameObjectTool.GetChildUIScript<Toggle>(Root, "Scroll View/Viewport/Content/EyePos/Toggle/VerticalTg");

            mConfirmBt = GameObjectTool.GetChildUIScript<Button>(Root, "ConfirmBt");
            mAdjustLeft = GameObjectTool.FindChildObj(Root, "Scroll View/Viewport/Content/Adjust/AdjustParam/eyes/left").transform;
            mAdjustRight = GameObjectTool.FindChildObj(Root, "Scroll View/Viewport/Content/Adjust/AdjustParam/eyes/right").transform;
            mAdjustAll = GameObjectTool.FindChildObj(Root, "Scroll View/Viewport/Content/Adjust/AdjustParam/eyes/both").transform;

            // Reuses an existing SwapPanel on the eyes node or adds one, then registers the three
            // eye rows as its items.
            adjustTypeSwapPanel = GameObjectTool.GetOrAddComponent<SwapPanel>
                (GameObjectTool.FindChildObj(Root, "Scroll View/Viewport/Content/Adjust/AdjustParam/eyes"));
            adjustTypeSwapPanel.AddItem(mAdjustLeft.GetComponent<RectTransform>());
            adjustTypeSwapPanel.AddItem(mAdjustRight.GetComponent<RectTransform>());
            adjustTypeSwapPanel.AddItem(mAdjustAll.GetComponent<RectTransform>());

            checkKindSwapPanel = GameObjectTool.GetOrAddComponent<SwapPanel>
                (GameObjectTool.FindChildObj(Root, "Scroll View/Viewport/Content"));
            checkKindSwapPanel.AddItem(adjustGo.GetComponent<RectTransform>());
            checkKindSwapPanel.AddItem(simultaneousvisionGo.GetComponent<RectTransform>());
            checkKindSwapPanel.AddItem(blendGo.GetComponent<RectTransform>());
            checkKindSwapPanel.AddItem(eyePosGo.GetComponent<RectTransform>());
            checkKindSwapPanel.AddItem(stereoGo.GetComponent<RectTransform>());
            checkKindSwapPanel.AddItem(nraPraGo.GetComponent<RectTransform>());

            // Runs before any listener is attached, so the title, tip colors and dropdown
            // interactability start in the enabled state.
            OnChangeAdjustToggle(true);
            // Ten entries, indices 0 to 9; OnShow selects index 2, "0.6(20/30)", for all three eye
            // dropdowns.
            List<Dropdown.OptionData> slist = new List<Dropdown.OptionData>(10);
            slist.Add(new Dropdown.OptionData("0.8"));
            slist.Add(new Dropdown.OptionData("0.7"));
            slist.Add(new Dropdown.OptionData("0.6(20/30)"));
            slist.Add(new Dropdown.OptionData("0.5(20/40)"));
            slist.Add(new Dropdown.OptionData("0.4(20/50)"));
            slist.Add(new Dropdown.OptionData("0.3"));
            slist.Add(new Dropdown.OptionData("0.25"));
            slist.Add(new Dropdown.OptionData("0.2"));
            slist.Add(new Dropdown.OptionData("0.15"));
            slist.Add(new Dropdown.OptionData("0.1"));
            mODDropdown.options = mOSDropdown.options = mOUDropdown.options = slist;
            // Index 0 means 30 seconds and index 1 means 60; OnCheck converts the index back to
            // those numbers.
            mAdjustTmDropdown.options = new List<Dropdown.OptionData>() { new Dropdown.OptionData("30s"), new Dropdown.OptionData("60s") };

            // Same ten values as the eye list without the Snellen suffixes; the selected index,
            // not the text, is sent.
            List<Dropdown.OptionData> nlist = new List<Dropdown.OptionData>();
            nlist.Add(new Dropdown.OptionData("0.8"));
            nlist.Add(new Dropdown.OptionData("0.7"));
            nlist.Add(new Dropdown.OptionData("0.6"));
            nlist.Add(new Dropdown.OptionData("0.5"));
            nlist.Add(new Dropdown.OptionData("0.4"));
            nlist.Add(new Dropdown.OptionData("0.3"));
            nlist.Add(new Dropdown.OptionData("0.25"));
            nlist.Add(new Dropdown.OptionData("0.2"));
            nlist.Add(new Dropdown.OptionData("0.15"));
            nlist.Add(new Dropdown.OptionData("0.1"));
            mNearVisionDropdown.options = nlist;
            // Set here before InitEvent attaches handlers, so no handler runs for these initial
            // values.
            mPreAdjustToggle.isOn = true;
            mIsWatchDemoToggle.isOn = true;
        }
        public override void OnShow()
        {
            base.OnShow();
            // With null params mPlayer keeps whatever value it had from an earlier show.
            if (m_params != null)
            {
                mPlayer = m_params as PlayerUnit;
            }

            // Index 1 selects 60 seconds by default.
            mAdjustTmDropdown.value = 1;
            // All top-level checks except eye position start selected on every show.
            mAdjustToggle.isOn = mSimultaneousvisionToggle.isOn = mBlendToggle.isOn = mStereoToggle.isOn = mNraPraToggle.isOn = true;
            // 模糊点设置
            GameObjectTool.SetActiveSelf(mLituraToggle.gameObject, BitUtil.GetBit(UserManager.Fuzzypoint, 0));
            // Together with the Litura line above, bits 0, 1 and 2 of UserManager.Fuzzypoint show
            // or hide the Litura, FailurePoint and RecoveryPoint toggles; OnCheck checks the same
            // bits again before it sets the blend mask.
            GameObjectTool.SetActiveSelf(mFailurePointToggle.gameObject, BitUtil.GetBit(UserManager.Fuzzypoint, 1));
            GameObjectTool.SetActiveSelf(mRecoveryPointToggle.gameObject, BitUtil.GetBit(UserManager.Fuzzypoint, 2));

            // Eye position and both of its sub-options start cleared.
            mEyePosToggle.isOn = mEyePosHorizontalToggle.isOn = mEyePosVerticalToggle.isOn = false;
            mLituraToggle.isOn = mRecoveryPointToggle.isOn = false;
            // FailurePoint is forced on and made non-interactive; from then on OnBlendChildChanged
            // and OnBlendToggle keep it equal to the Blend toggle.
            mFailurePointToggle.isOn = true;
            GameObjectTool.SetToggleEnable(mFailurePointToggle, false);
            mODDropdown.value = mOSDropdown.value = mOUDropdown.value = 2;
            mNearVisionDropdown.value = 0;

            // A stored order of all zeros leaves the prefab order. Otherwise each eye row gets its
            // stored sort as sibling index and a y offset of sort × -60, so a sort of 2 lands at y
            // = -120.
            if (mPlayer.LeftSort + mPlayer.RightSort + mPlayer.EyeSort != 0)
            {
                mAdjustLeft.SetSiblingIndex((int)mPlayer.LeftSort);
                mAdjustLeft.localPosition = new Vector3(18.7f, (int)mPlayer.LeftSort * -60, 0);
                mAdjustRight.SetSiblingIndex((int)mPlayer.RightSort);
                mAdjustRight.localPosition = new Vector3(18.7f, (int)mPlayer.RightSort * -60, 0);
                mAdjustAll.SetSiblingIndex((int)mPlayer.EyeSort);
                mAdjustAll.localPosition = new Vector3(18.7f, (int)mPlayer.EyeSort * -60, 0);
            }
        }
        public override void InitEvent()
        {
            base.InitEvent();
            // Confirm sends the request; Back closes the panel without sending anything.
            mConfirmBt.onClick.AddListener(OnCheck);
            mBackBt.onClick.AddListener(OnBackBt);
            mAdjustToggle.onValueChanged.AddListener(OnChangeAdjustToggle);

            // 固视眼位
            mEyePosToggle.onValueChanged.AddListener(OnEyePosToggle);
            // Horizontal and Vertical share one handler, which only needs to switch the parent on.
            mEyePosHorizontalToggle.onValueChanged.AddListener(OnEyePosVHToggle);
            mEyePosVerticalToggle.onValueChanged.AddListener(OnEyePosVHToggle);
            // 融像
            mBlendToggle.onValueChanged.AddListener(OnBlendToggle);
            // FailurePoint gets no listener because it is non-interactive and is driven by the
            // Blend toggle.
            mLituraToggle.onValueChanged.AddListener(OnBlendChildChanged);
            mRecoveryPointToggle.onValueChanged.AddListener(OnBlendChildChanged);

            // 项目选择上移下移
            adjustUpBtn.onClick.AddListener(() => { OnUpClick(adjustUpBtn.transform.parent); });
            adjustDownBtn.onClick.AddListener(() => { OnDownClick(adjustDownBtn.transform.parent); });
            simultaneousvisionUpBtn.onClick.AddListener(() => { OnUpClick(simultaneousvisionUpBtn.transform.parent); });
            simultaneousvisionDownBtn.onClick.AddListener(() => { OnDownClick(simultaneousvisionDownBtn.transform.parent); });
            eyePosUpBtn.onClick.AddListener(() => { OnUpClick(eyePosUpBtn.transform.parent); });
            eyePosDownBtn.onClick.AddListener(() => { OnDownClick(eyePosDownBtn.transform.parent); });
            blendUpBtn.onClick.AddListener(() => { OnUpClick(blendUpBtn.transform.parent); });
            blendDownBtn.onClick.AddListener(() => { OnDownClick(blendDownBtn.transform.parent); });
            stereoUpBtn.onClick.AddListener(() => { OnUpClick(stereoUpBtn.transform.parent); });
            stereoDownBtn.onClick.AddListener(() => { OnDownClick(stereoDownBtn.transform.parent); });
            nraPraUpBtn.onClick.AddListener(() => { OnUpClick(nraPraUpBtn.transform.parent); });
            nraPraDownBtn.onClick.AddListener(() => { OnDownClick(nraPraDownBtn.transform.parent); });

            // Drag callbacks pause scrolling and automatic layout while a check row is being
            // dragged.
            checkKindSwapPanel.SetOnBeginDragAct(OnCheckKindBeginDrag);
            checkKindSwapPanel.SetOnEndDragAct(OnCheckKindEndDrag);
        }

        /// <summary>
        /// The Blend listeners are removed while the parent is changed so that OnBlendToggle, which
        /// clears Litura and Recovery, does not undo the child the user just picked. Trace: with
        /// Blend off, turning Litura on sets Blend on, the "all off" test fails because Litura is
        /// on, and FailurePoint follows Blend to on. OnBlendToggle is re-attached at the end.
        /// </summary>
        private void OnBlendChildChanged(bool arg0)
        {
            mBlendToggle.onValueChanged.RemoveAllListeners();
            if (arg0 && !mBlendToggle.isOn)
                mBlendToggle.isOn = true;
            // 完全关闭融像子项目
            if (!mLituraToggle.isOn && !mFailurePointToggle.isOn && !mRecoveryPointToggle.isOn && mBlendToggle.isOn)
                mBlendToggle.isOn = false;
            mFailurePointToggle.isOn = mBlendToggle.isOn;
            mBlendToggle.onValueChanged.AddListener(OnBlendToggle);
            if (mBlendToggle.isOn)
            {
                uint bit1 = BitUtil.SetBit(1, 1, BitUtil.GetBit(UserManager.Fuzzypoint, 0) && mLituraToggle.isOn);
                uint bit2 = BitUtil.SetBit(bit1, 2, BitUtil.GetBit(UserManager.Fuzzypoint, 1) && mFailurePointToggle.isOn);
                uint bit3 = BitUtil.SetBit(bit2, 3, BitUtil.GetBit(UserManager.Fuzzypoint, 2) && mRecoveryPointToggle.isOn);
            }
        }

        /// <summary>
        /// FailurePoint is set before Litura and Recovery are cleared. Clearing them fires
        /// OnBlendChildChanged, and its "all off" test then sees FailurePoint already matching
        /// Blend, so turning Blend on is not immediately reversed.
        /// </summary>
        private void OnBlendToggle(bool arg0)
        {
            mFailurePointToggle.isOn = arg0;
            mLituraToggle.isOn = mRecoveryPointToggle.isOn = false;
        }

        /// <summary>
        /// Greys out the title and tip and locks only the OD, OS and OU dropdowns; the time
        /// dropdown and the pre-adjust toggle stay usable.
        /// </summary>
        private void OnChangeAdjustToggle(bool arg0)
        {
            mODDropdown.interactable = mOSDropdown.interactable = mOUDropdown.interactable = arg0;
            if (arg0)
            {
                mTitleText.color = Color.black;
                mTipText.color = Color.red;
            }
            else
            {
                mTitleText.color = Color.gray;
                mTipText.color = Color.gray;
            }
        }
        /// <summary>
        /// Switching eye position on selects Horizontal and clears Vertical; switching it off
        /// clears both.
        /// </summary>
        private void OnEyePosToggle(bool arg0)
        {

            mEyePosHorizontalToggle.isOn = arg0;
            mEyePosVerticalToggle.isOn = false;
        }
        /// <summary>
        /// Picking Horizontal or Vertical turns the parent on without running OnEyePosToggle, which
        /// would reset Horizontal and clear Vertical. Clearing a sub-option never turns the parent
        /// off.
        /// </summary>
        private void OnEyePosVHToggle(bool arg0)
        {
            mEyePosToggle.onValueChanged.RemoveAllListeners();
            if (arg0 && !mEyePosToggle.isOn)
                mEyePosToggle.isOn = true;
            mEyePosToggle.onValueChanged.AddListener(OnEyePosToggle);
        }
        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.DestroyPanel(this);
        }
        public override void OnHide()
        {
            base.OnHide();
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Reads the first six children of Content in display order and maps each row to a fixed
        /// code: Adjust 4, Simultaneousvision 5, Blend 6, Stereo 7, NraPra 8, EyePos 9. For
        /// example, the order Adjust, Simultaneousvision, Blend, EyePos, Stereo, NraPra gives "4,
        /// 5, 6, 9, 7, 8". A child that matches no row adds nothing, and fewer than six children
        /// makes GetChild throw.
        /// </summary>
        string GetSortString()
        {
            List<int> sortList = new List<int>();
            for (int i = 0; i < 6; i++)
            {
                GameObject go = mVerticalLayoutGroup.transform.GetChild(i).gameObject;
                if (go == adjustGo)
                {
                    sortList.Add(4);
                }
                else if (go == simultaneousvisionGo)
                {
                    sortList.Add(5);
                }
                else if (go == blendGo)
                {
                    sortList.Add(6);
                }
                else if (go == stereoGo)
                {
                    sortList.Add(7);
                }
                else if (go == nraPraGo)
                {
                    sortList.Add(8);
                }
                else if (go == eyePosGo)
                {
                    sortList.Add(9);
                }
            }

            return string.Join(", ", sortList);
        }
        /// <summary>
        /// Shows an error tip and returns when no check is selected, or when eye position is on
        /// with neither direction chosen; otherwise it opens the loading panel, builds and sends
        /// the request, and closes this panel.
        /// </summary>
        void OnCheck()
        {
            SourceManager.Instance.PlayButtonAudio();
            if (mAdjustToggle.isOn == false && mSimultaneousvisionToggle.isOn == false && mBlendToggle.isOn == false)
            {
                if (!mStereoToggle.isOn && !mNraPraToggle.isOn && !mEyePosToggle.isOn)
                {
                    TipPanelParam tipPanelParam = TipPanelParam.Get().Init("错误", "请至少选择一个检查项目", "退出", () =>
                    {
                        // Closing the "no check selected" tip restores the default selection that
                        // OnShow uses.
                        mAdjustToggle.isOn = mSimultaneousvisionToggle.isOn = mBlendToggle.isOn = mStereoToggle.isOn = mNraPraToggle.isOn = true;
                        mEyePosToggle.isOn = false;
                    });
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tipPanelParam);
                    return;
                }
            }
            // 眼位检查项目冲突
            if (mEyePosToggle.isOn && !mEyePosHorizontalToggle.isOn && !mEyePosVerticalToggle.isOn)
            {
                TipPanelParam tipPanelParam = TipPanelParam.Get().Init("错误", "眼位检查未选检查项，请选择。", "确定", () => { });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", tipPanelParam);
                return;
            }

            // 发送检查请求 
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_LOADING_OPEN", LoadingParame.Get().Init("即将开始检查，请稍后", 1f, float.MaxValue));

            // Each on/off check is sent as 1 or 0.
            uint open = 1; uint close = 0;
            // 999 is sent for all three adjust values when the adjust check is off.
            uint nraAdjust = 999; uint praAdjust = 999; uint nraPraAdjust = 999;
            if (mAdjustToggle.isOn)
            {
                // OD goes to pra and OS goes to nra, so the dropdown order and the request order
                // differ.
                praAdjust = (uint)mODDropdown.value;
                nraAdjust = (uint)mOSDropdown.value;
                nraPraAdjust = (uint)mOUDropdown.value;
            }

            SQSingleton<SubGameCheckDataManager>.Instance.SetIsAdjustCheckPre(mPreAdjustToggle.isOn);
            SQSingleton<SubGameCheckDataManager>.Instance.SetIsWatchDemo(mIsWatchDemoToggle.isOn);
            // Bit 0 marks blend as selected; bits 1 to 3 are set for Litura, FailurePoint and
            // Recovery only when both the toggle and the matching Fuzzypoint bit 0 to 2 are on.
            // For example, with every Fuzzypoint bit on and only FailurePoint selected, bits 0 and
            // 2 are set, giving 5.
            uint blendV = 0;
            if (mBlendToggle.isOn)
            {
                blendV = 1;
                blendV = BitUtil.SetBit(blendV, 1, BitUtil.GetBit(UserManager.Fuzzypoint, 0) && mLituraToggle.isOn);
                blendV = BitUtil.SetBit(blendV, 2, BitUtil.GetBit(UserManager.Fuzzypoint, 1) && mFailurePointToggle.isOn);
                blendV = BitUtil.SetBit(blendV, 3, BitUtil.GetBit(UserManager.Fuzzypoint, 2) && mRecoveryPointToggle.isOn);
            }
            Logger.Log(string.Format("blendV:{0},{1},UserManager.Fuzzypoint:{2},{3}", 
                blendV,
                BitUtil.GetBitString(blendV),
                UserManager.Fuzzypoint,
                BitUtil.GetBitString(UserManager.Fuzzypoint)));
            // The eye rows are passed in right, left, both order as sibling indices 0 to 2. The
            // time is 30 or 60 from the dropdown index, and the near-vision value is the raw
            // dropdown index.
            REQ_cmd_peopleexam_req req = new REQ_cmd_peopleexam_req(
                mPlayer.Pid,
                mAdjustToggle.isOn ? open : close,
                mSimultaneousvisionToggle.isOn ? open : close,
                blendV,
                mStereoToggle.isOn ? open : close,
                mNraPraToggle.isOn ? open : close,
                nraAdjust,
                praAdjust,
                nraPraAdjust,
                mEyePosToggle.isOn ? open : close,
                (uint)mAdjustRight.GetSiblingIndex(),
                (uint)mAdjustLeft.GetSiblingIndex(),
                (uint)mAdjustAll.GetSiblingIndex(),
                (uint)(mAdjustTmDropdown.value == 0 ? 30 : 60),
                mEyePosHorizontalToggle.isOn ? open : close,
                mEyePosVerticalToggle.isOn ? open : close,
                (uint)mNearVisionDropdown.value,
                GetSortString()
                );
            // The panel is destroyed right after sending; the loading panel opened above stays
            // open.
            req.Send();
            UIPanelManager.DestroyPanel(this);
        }
        /// <summary>
        /// Index 5 is the last of the six check rows, so a row already at the bottom stays put.
        /// </summary>
        void OnDownClick(Transform t)
        {
            int index = t.GetSiblingIndex();
            if (index >= 5)
                return;
            t.SetSiblingIndex(index + 1);
        }
        /// <summary>
        /// A row already at index 0 stays at the top.
        /// </summary>
        void OnUpClick(Transform t)
        {
            int index = t.GetSiblingIndex();
            if (index <= 0)
                return;
            t.SetSiblingIndex(index - 1);
        }
        /// <summary>
        /// Disabled so the scroll view does not scroll and the layout group does not snap the row
        /// back while it is dragged.
        /// </summary>
        void OnCheckKindBeginDrag(GameObject go)
        {
            mScrollRect.enabled = false;
            mVerticalLayoutGroup.enabled = false;
        }
        /// <summary>
        /// Re-enabling the layout group lays the rows out again in their new sibling order.
        /// </summary>
        void OnCheckKindEndDrag()
        {
            mScrollRect.enabled = true;
            mVerticalLayoutGroup.enabled = true;
        }
    }
}
