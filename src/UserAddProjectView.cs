/*
 * Edits one item of a person's training plan and sends it to the server as a plan change request.
 * Init looks up every control under Root and fills the fixed dropdown lists. InitEvent wires the
 * kind, picture-size-type, confirm and close controls. OnShow resets the panel to kind 0 with an
 * empty duration and "0" in every parameter. Changing the kind swaps the eye choices and makes one
 * of four parameter groups active. That active flag is the state OnConfirmBt, Num and Pick read
 * when they build the request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Training-item editor (PANEL_ADDPROJECT_VIEW): the kind, eye, duration and the parameters
    /// of one item of a person's plan, sent as REQ_cmd_peopletrainchange_req; the reply 20131 is
    /// handled by UserAddProjecttLogic. TrainType is kind*10+variant+1, the variant being the
    /// eye (EyeNMT), for fusion EyeNMT*3+FusionType (the order of GetTrainNameByTrainType).
    /// </summary>
    public class UserAddProjectView : BasePanelAdapter
    {
        public static string PanelName => "PANEL_ADDPROJECT_VIEW";

        /// <summary>
        /// The index of each entry is the kind: OnKindChanged shows group 0..3 by it, and
        /// OnConfirmBt puts index+1 into the tens of TrainType (index 0 gives 1x, index 3 gives
        /// 4x).
        /// </summary>
        private static readonly string[] KindNames = { "调节训练", "同时视训练", "融合训练", "立体视训练" };
        /// <summary>
        /// One eye list per kind, picked by the kind index; the selected index is sent as the eye
        /// and is the TrainType variant, so reordering a row changes the TrainType sent.
        /// </summary>
        private static readonly string[][] EyeNames =
        {
            new[] { "左眼", "右眼", "双眼" },
            new[] { "左眼抑制", "右眼抑制", "交替抑制" },
            new[] { "近融合", "远融合" },
            new[] { "近立体", "远立体" },
        };
        /// <summary>
        /// Shared by the four lens dropdowns; Pick sends the selected index, not the label, so
        /// choosing the third entry sends 2.
        /// </summary>
        private static readonly string[] PowerNames = { "遮挡", "红蓝", "-1.50D", "+1.50D", "-2.0D", "+2.0D", "-2.50D", "+2.50D", "-3.0D", "+3.0D", "-4.0D", "-5.0D" };
        private static readonly string[] PicSizeTypeNames = { "小数视力", "20/20" };
        /// <summary>
        /// The row is chosen by the PicSizeTypeDropdown index and loaded into both P and N
        /// dropdowns, so the same sent index names a different size under each type: index 3 is
        /// "0.2" in row 0 and "20/20" in row 1.
        /// </summary>
        private static readonly string[][] PicSizeNames =
        {
            new[] { "0.1", "0.12", "0.15", "0.2", "0.25", "0.3", "0.4", "0.5", "0.6", "0.7", "0.8", "0.9", "1.0", "1.2", "1.5" },
            new[] { "20/50", "20/40", "20/30", "20/20" },
        };
        /// <summary>
        /// Options of both the simultaneous and the fusion picture-size dropdowns.
        /// </summary>
        private static readonly string[] DegreeNames = { "5度", "3度" };
        /// <summary>
        /// The FusionTypeDropdown index is sent on its own and is also folded into the fusion
        /// TrainType as eye*3 + index, so each eye owns three consecutive variants.
        /// </summary>
        private static readonly string[] FusionTypeNames = { "散开", "集合", "调节" };

        /// <summary>
        /// Set from m_params on every show; OnConfirmBt reads its player for the pid and for the
        /// length of the current plan.
        /// </summary>
        private UserAddProjectViewMod mParam;

        private Text TitleTx;
        private Dropdown KindDropdown, EyeDropdown;
        private InputField TimeInput;
        /// <summary>
        /// The parameter groups, one per kind; after OnKindChanged exactly one is active, and Num
        /// and Pick test activeInHierarchy of their children.
        /// </summary>
        private GameObject AdjustGo, SimultaneousGo, FusionGo, StereoGo;
        // adjust
        private Dropdown LeftPositiveDropdown, LeftNegativeDropdown, RightPositiveDropdown, RightNegativeDropdown;
        private Dropdown PicSizeTypeDropdown, PPicSizeDropdown, NPicSizeDropdown;
        private InputField AdjustMarkTypeInput, ResponseTimeInput, LockSizeInput, LockGlassInput, StepSpanInput;
        // simultaneous vision
        private Dropdown SimultaneousPicSizeDropdown;
        private InputField BackgroundInput, FlashTimeInput, InhibitionInput;
        private Toggle FlashToggle;
        // fusion
        private Dropdown FusionPicSizeDropdown, FusionTypeDropdown;
        private InputField DivideInput, ConvergeInput, FusionMarkTypeInput, SpeedInput, FusionTrainTypeInput;
        // stereo
        private InputField StereoMarkTypeInput, StereInput;
        private Button ConfirmBt, CloseBt;

        /// <summary>
        /// Only sets the panel type, level and prefab path; the controls are looked up from Root in
        /// Init.
        /// </summary>
        public UserAddProjectView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/UserManager/AddProjectPanel");
        }

        public override void Init()
        {
            TitleTx = GameObjectTool.GetChildUIScript<Text>(Root, "Bg/TitleTx");
            KindDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "Bg/KindDropdown");
            EyeDropdown = GameObjectTool.GetChildUIScript<Dropdown>(Root, "Bg/EyeDropdown");
            TimeInput = GameObjectTool.GetChildUIScript<InputField>(Root, "Bg/TimeInput");

            AdjustGo = GameObjectTool.FindChildObj(Root, "Bg/AdjustGo");
            // Each group's controls are searched under that group's own GameObject, so the group
            // is found first; the three mark-type inputs share the child name
            // SightingMarkTypeInput and are told apart only by their parent.
            LeftPositiveDropdown = GameObjectTool.GetChildUIScript<Dropdown>(AdjustGo, "LeftPositiveDropdown");
            LeftNegativeDropdown = GameObjectTool.GetChildUIScript<Dropdown>(AdjustGo, "LeftNegativeDropdown");
            RightPositiveDropdown = GameObjectTool.GetChildUIScript<Dropdown>(AdjustGo, "RightPositiveDropdown");
            RightNegativeDropdown = GameObjectTool.GetChildUIScript<Dropdown>(AdjustGo, "RightNegativeDropdown");
            PicSizeTypeDropdown = GameObjectTool.GetChildUIScript<Dropdown>(AdjustGo, "PicSizeTypeDropdown");
            PPicSizeDropdown = GameObjectTool.GetChildUIScript<Dropdown>(AdjustGo, "PPicSizeDropdown");
            NPicSizeDropdown = GameObjectTool.GetChildUIScript<Dropdown>(AdjustGo, "NPicSizeDropdown");
            AdjustMarkTypeInput = GameObjectTool.GetChildUIScript<InputField>(AdjustGo, "SightingMarkTypeInput");
            ResponseTimeInput = GameObjectTool.GetChildUIScript<InputField>(AdjustGo, "ResponseTimeInput");
            LockSizeInput = GameObjectTool.GetChildUIScript<InputField>(AdjustGo, "LockSizeInput");
            LockGlassInput = GameObjectTool.GetChildUIScript<InputField>(AdjustGo, "LockGlassInput");
            StepSpanInput = GameObjectTool.GetChildUIScript<InputField>(AdjustGo, "StepSpanInput");

            SimultaneousGo = GameObjectTool.FindChildObj(Root, "Bg/SimultaneousGo");
            SimultaneousPicSizeDropdown = GameObjectTool.GetChildUIScript<Dropdown>(SimultaneousGo, "PicSizeDropdown");
            BackgroundInput = GameObjectTool.GetChildUIScript<InputField>(SimultaneousGo, "BackgroundInput");
            FlashTimeInput = GameObjectTool.GetChildUIScript<InputField>(SimultaneousGo, "FlashTimeInput");
            FlashToggle = GameObjectTool.GetChildUIScript<Toggle>(SimultaneousGo, "FlashToggle");
            InhibitionInput = GameObjectTool.GetChildUIScript<InputField>(SimultaneousGo, "InhibitionInput");

            FusionGo = GameObjectTool.FindChildObj(Root, "Bg/FusionGo");
            FusionPicSizeDropdown = GameObjectTool.GetChildUIScript<Dropdown>(FusionGo, "PicSizeDropdown");
            FusionTypeDropdown = GameObjectTool.GetChildUIScript<Dropdown>(FusionGo, "FusionTypeDropdown");
            DivideInput = GameObjectTool.GetChildUIScript<InputField>(FusionGo, "DivideInput");
            ConvergeInput = GameObjectTool.GetChildUIScript<InputField>(FusionGo, "ConvergeInput");
            FusionMarkTypeInput = GameObjectTool.GetChildUIScript<InputField>(FusionGo, "SightingMarkTypeInput");
            SpeedInput = GameObjectTool.GetChildUIScript<InputField>(FusionGo, "SpeedInput");
            FusionTrainTypeInput = GameObjectTool.GetChildUIScript<InputField>(FusionGo, "FusionTrainTypeInput");

            StereoGo = GameObjectTool.FindChildObj(Root, "Bg/StereoGo");
            StereoMarkTypeInput = GameObjectTool.GetChildUIScript<InputField>(StereoGo, "SightingMarkTypeInput");
            StereInput = GameObjectTool.GetChildUIScript<InputField>(StereoGo, "StereInput");

            ConfirmBt = GameObjectTool.GetChildUIScript<Button>(Root, "Bg/ConfirmBt");
            CloseBt = GameObjectTool.GetChildUIScript<Button>(Root, "Bg/CloseBt");

            // Fixed option lists are filled once here. The eye list and the P/N picture-size lists
            // depend on the current selection and are refilled by OnKindChanged and
            // OnPicSizeTypeChanged.
            SetOptions(KindDropdown, KindNames);
            foreach (var dropdown in new[] { LeftPositiveDropdown, LeftNegativeDropdown, RightPositiveDropdown, RightNegativeDropdown })
            {
                SetOptions(dropdown, PowerNames);
            }
            SetOptions(PicSizeTypeDropdown, PicSizeTypeNames);
            SetOptions(SimultaneousPicSizeDropdown, DegreeNames);
            SetOptions(FusionPicSizeDropdown, DegreeNames);
            SetOptions(FusionTypeDropdown, FusionTypeNames);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            // Added once. OnShow changes these dropdowns without notifying and calls the handlers
            // itself.
            KindDropdown.onValueChanged.AddListener(OnKindChanged);
            PicSizeTypeDropdown.onValueChanged.AddListener(OnPicSizeTypeChanged);
            ConfirmBt.onClick.AddListener(OnConfirmBt);
            CloseBt.onClick.AddListener(OnCloseBt);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Read again on every show, so the same panel can be reopened for another person.
            mParam = m_params as UserAddProjectViewMod;
            GameObjectTool.SetText(TitleTx, "添加训练项目");
            // SetValueWithoutNotify fires no listener, so OnKindChanged is called by hand. This
            // also covers reopening when the dropdown already reads 0, where no change event would
            // come.
            KindDropdown.SetValueWithoutNotify(0);
            OnKindChanged(0);
            PicSizeTypeDropdown.SetValueWithoutNotify(0);
            OnPicSizeTypeChanged(0);
            // The duration starts empty, so Confirm refuses until one is typed. Every parameter
            // starts at "0", which passes the uint check in OnConfirmBt, so untouched parameters
            // are sent as 0.
            TimeInput.text = "";
            foreach (var input in new[] { AdjustMarkTypeInput, ResponseTimeInput, LockSizeInput, LockGlassInput, StepSpanInput, BackgroundInput,
                FlashTimeInput, InhibitionInput, DivideInput, ConvergeInput, FusionMarkTypeInput, SpeedInput, FusionTrainTypeInput,
                StereoMarkTypeInput, StereInput })
            {
                input.text = "0";
            }
        }

        private static void SetOptions(Dropdown dropdown, string[] names)
        {
            // Clearing first keeps a refill from adding the new names after the old ones.
            dropdown.ClearOptions();
            dropdown.AddOptions(new List<string>(names));
        }

        /// <summary>Shows the kind's eye choices and its parameters.</summary>
        private void OnKindChanged(int kind)
        {
            // kind is the dropdown index 0..3. Example: kind 2 loads the two fusion eye choices
            // and leaves only FusionGo active.
            SetOptions(EyeDropdown, EyeNames[kind]);
            AdjustGo.SetActive(kind == 0);
            SimultaneousGo.SetActive(kind == 1);
            FusionGo.SetActive(kind == 2);
            StereoGo.SetActive(kind == 3);
        }

        private void OnPicSizeTypeChanged(int type)
        {
            // Both picture-size lists always show the same row of PicSizeNames.
            SetOptions(PPicSizeDropdown, PicSizeNames[type]);
            SetOptions(NPicSizeDropdown, PicSizeNames[type]);
        }

        /// <summary>Sends the item; the parameters of the other kinds (hidden) go as 0.</summary>
        private void OnConfirmBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            uint minutes;
            // The duration must be a whole positive number of minutes. Empty, negative, fractional
            // or 0 input is refused before any parameter is looked at.
            if (!uint.TryParse(TimeInput.text, out minutes) || minutes == 0)
            {
                ShowTip("请输入正确的训练时长（分钟）");
                return;
            }
            // The shown inputs only (this kind's): hidden ones are not among the children found.
            foreach (var input in Root.GetComponentsInChildren<InputField>())
            {
                // This loop must run before the Num calls below. Num uses uint.Parse, which throws
                // on text such as "" or "-1". TimeInput is among the children and passes this
                // check again.
                if (!uint.TryParse(input.text, out _))
                {
                    ShowTip("请输入正确的训练参数");
                    return;
                }
            }
            int kind = KindDropdown.value;
            uint eye = (uint)EyeDropdown.value;
            // Fusion has three types per eye: eye 1 with FusionType 2 gives variant 1*3+2 = 5. The
            // other kinds use the eye index alone.
            uint variant = kind == 2 ? eye * 3 + (uint)FusionTypeDropdown.value : eye;
            // The kind goes in the tens and variant+1 in the ones. Fusion with variant 5 gives
            // 3*10+5+1 = 36; the first kind with eye 2 gives 1*10+2+1 = 13.
            uint trainType = (uint)(kind + 1) * 10 + variant + 1;
            PlayerUnit player = mParam.player;
            // The new item goes after the existing plan: a plan of 3 items gives sort 4, and a
            // null plan gives 1.
            uint sort = (uint)(player.TrainPlan == null ? 0 : player.TrainPlan.Count) + 1;
            // Each kind's own picture-size and mark-type control is used. Where a kind has none
            // (stereo picture size, simultaneous mark type), the choice falls on a hidden control,
            // which yields 0.
            uint picSize = kind == 0 ? Pick(PPicSizeDropdown) : kind == 1 ? Pick(SimultaneousPicSizeDropdown) : Pick(FusionPicSizeDropdown);
            uint markType = kind == 0 ? Num(AdjustMarkTypeInput) : kind == 2 ? Num(FusionMarkTypeInput) : Num(StereoMarkTypeInput);
            // The duration is sent in seconds, so 15 minutes becomes 900. The other kinds' values
            // are passed too, in the request's argument order, but come out 0 through Num and
            // Pick. The flash flag is 1 only when its group is shown and the toggle is on.
            new REQ_cmd_peopletrainchange_req(player.Pid, sort, trainType, minutes * 60, eye, picSize, Pick(NPicSizeDropdown), markType,
                Pick(LeftPositiveDropdown), Pick(LeftNegativeDropdown), Pick(RightPositiveDropdown), Pick(RightNegativeDropdown),
                Num(ResponseTimeInput), Num(LockSizeInput), Num(LockGlassInput), Num(BackgroundInput), Num(FlashTimeInput),
                Pick(FusionTypeDropdown), Num(SpeedInput), Num(DivideInput), Num(ConvergeInput), Num(StereInput),
                FlashToggle.gameObject.activeInHierarchy && FlashToggle.isOn ? 1u : 0, Num(InhibitionInput), Num(StepSpanInput),
                Pick(PicSizeTypeDropdown), Num(FusionTrainTypeInput)).Send();
        }

        /// <summary>A shown input's number; 0 for a hidden one (another kind's).</summary>
        private static uint Num(InputField input)
        {
            // Hidden inputs are never parsed, so text left in them from an earlier kind does not
            // matter.
            return input.gameObject.activeInHierarchy ? uint.Parse(input.text) : 0;
        }

        private static uint Pick(Dropdown dropdown)
        {
            // Sends the selected index, not its label; a hidden dropdown gives 0 whatever it
            // shows.
            return dropdown.gameObject.activeInHierarchy ? (uint)dropdown.value : 0;
        }

        private void ShowTip(string content)
        {
            // Opens the shared tip panel through the event center with a confirm action that does
            // nothing, so the editor stays as the user left it, ready for correction.
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", TipPanelParam.Get().Init("提示", content, "确认", () => { }));
        }

        private void OnCloseBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Nothing is sent on close; the next OnShow resets every field.
            UIPanelManager.HidePanel(this, true);
        }
    }
}
