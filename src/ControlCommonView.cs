/*
 * Drives the four-tab bar of the common control panel and switches which section panel is open.
 * Init binds the title text and each tab's button, icon and label, then builds parallel arrays in
 * tab order; the tab buttons and OnShow all funnel into OpenMainUI. OpenMainUI first dispatches
 * the stored close command of the previous section, then restyles the tabs, then dispatches the
 * new section's open command and stores its close command in mianEvent. Only one open section is
 * tracked at a time, so every switch goes through this close-then-open sequence.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class ControlCommonView: BasePanelAdapter
    {
        /// <summary>
        /// Same panel name that ControlCommonLogic.Active passes to UIPanelManager.ShowPanel.
        /// </summary>
        public static string PanelName
        {
            get
            {
                return "PANEL_CONTROLCOMMON_VIEW";
            }
        }
        public Text Uptx;
        
        private Button UserManagerBt;
        private Image UserManagerImg;
        private Text UserManagerTx;

        private Button ControlUIBt;
        private Image ControlUIImg;
        private Text ControlUITx;

        private Button ToolManagerBt;
        private Image ToolManagerImg;
        private Text ToolManagerTx;

        private Button PersonManagerBt;
        private Image PersonManagerImg;
        private Text PersonManagerTx;

        /// <summary>
        /// images, txs, normalPath and selectPath are parallel: positions 0 to 3 are the user,
        /// control, tool and person tabs, so one index picks a tab's icon, label and both sprite
        /// paths.
        /// </summary>
        private Image[] images;
        private Text[] txs;
        private string[] normalPath;
        private string[] selectPath;

        /// <summary>
        /// Close command of the section opened last; blank until the first OpenMainUI, so that call
        /// sends no close.
        /// </summary>
        public string mianEvent;
        
        public ControlCommonView() : base()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/CommonUI/M_CommonPanel");
        }
        
        public override void Init()
        {
            Uptx = GameObjectTool.GetChildUIScript<Text>(this.Root, "UpImg/UpTx");
            UserManagerBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "DownImg/UserManagerBt");
            UserManagerImg = GameObjectTool.GetChildUIScript<Image>(this.Root, "DownImg/UserManagerBt/HeadImg");
            UserManagerTx = GameObjectTool.GetChildUIScript<Text>(this.Root, "DownImg/UserManagerBt/Text");
            ControlUIBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "DownImg/ControlUIBt");
            ControlUIImg = GameObjectTool.GetChildUIScript<Image>(this.Root, "DownImg/ControlUIBt/HeadImg");
            ControlUITx = GameObjectTool.GetChildUIScript<Text>(this.Root, "DownImg/ControlUIBt/Text");
            ToolManagerBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "DownImg/ToolManagerBt");
            ToolManagerImg = GameObjectTool.GetChildUIScript<Image>(this.Root, "DownImg/ToolManagerBt/HeadImg");
            ToolManagerTx = GameObjectTool.GetChildUIScript<Text>(this.Root, "DownImg/ToolManagerBt/Text");
            PersonManagerBt = GameObjectTool.GetChildUIScript<Button>(this.Root, "DownImg/PersonManagerBt");
            PersonManagerImg = GameObjectTool.GetChildUIScript<Image>(this.Root, "DownImg/PersonManagerBt/HeadImg");
            PersonManagerTx = GameObjectTool.GetChildUIScript<Text>(this.Root, "DownImg/PersonManagerBt/Text");
            // OnShowUI highlights the entry whose position equals (int)param.main, so this order
            // has to follow the integer values of the CONTROL_ENUM cases.
            images = new Image[] { UserManagerImg, ControlUIImg, ToolManagerImg, PersonManagerImg };
            txs = new Text[] { UserManagerTx, ControlUITx, ToolManagerTx, PersonManagerTx };
            normalPath = new string[] { "UI/Sprites/yonghu_moren", "UI/Sprites/kongzhi_moren", "UI/Sprites/yiqi_moren", "UI/Sprites/gerenzhongxin_moren" };
            selectPath = new string[] { "UI/Sprites/yonghu_xuanzhong", "UI/Sprites/kongzhi_xuanzhong", "UI/Sprites/yiqi_xuanzhong", "UI/Sprites/gerenzhongxin_zuanzhong" };
        }

        public override void InitEvent()
        {
            base.InitEvent();
            UserManagerBt.onClick.AddListener(OnUserManagerBt);
            ControlUIBt.onClick.AddListener(OnControlUIBt);
            ToolManagerBt.onClick.AddListener(OnToolManagerBt);
            PersonManagerBt.onClick.AddListener(OnPersonManagerBt);
        }

        public override void OnShow()
        {
            base.OnShow();
            // m_params is converted with as, so any other type becomes null and OpenMainUI then
            // throws on param.main.
            OpenMainUI(m_params as ControlCommonParame);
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

        /// <summary>
        /// param must be non-null. Choosing the tab that is already current still closes and
        /// reopens its section, because the previous close command is always sent first.
        /// </summary>
        public void OpenMainUI(ControlCommonParame param)
        {
            if (!string.IsNullOrWhiteSpace(mianEvent))
            {
                //先关闭上一个
                PanelEventsCenter.sNotifier.DispatchCmd(mianEvent, null);
            }
            // Tabs are restyled before the switch, so they change even when main falls to the
            // default case and nothing opens.
            OnShowUI((int)param.main);
           Logger.Log($"OpenMainUI param.main:{param.main}");
            // Each case dispatches the open command with param.Param as payload and stores the
            // matching close command for the next switch.
            switch (param.main)
            {
                case CONTROL_ENUM.UserManager:
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERMAIN_OPEN", param.Param);
                    mianEvent = "PANEL_USERMAIN_CLOSE";
                    break;
                case CONTROL_ENUM.ControlUI:
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERCONTROL_OPEN", param.Param);
                    mianEvent = "PANEL_USERCONTROL_CLOSE";
                    break;
                case CONTROL_ENUM.ToolManager:
                    PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TOOLMAIN_OPEN", param.Param);
                    mianEvent = "PANEL_TOOLMAIN_CLOSE";
                    break;
                case CONTROL_ENUM.PersonManager:
                    // The person tab opens one of two panels depending on the account type, and
                    // the stored close command follows whichever one opened.
                    if (UserManager.IsHospitalAccount())
                    {
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_PERSONMIAN_OPEN", param.Param);
                        mianEvent = "PANEL_PERSONMIAN_CLOSE";
                    }
                    else
                    {
                        PanelEventsCenter.sNotifier.DispatchCmd("PANEL_HOSPITALMIAN_OPEN", param.Param);
                        mianEvent = "PANEL_HOSPITALMIAN_CLOSE";
                    }
                  
                    break;
                // Unmatched values open nothing and leave mianEvent as it was, so that close
                // command is sent again on the next switch.
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the title from GameDataManager.MainUITxs[idx], then gives each tab its selected
        /// sprite and blue label when its index equals idx, and its normal sprite and black label
        /// otherwise. Example: idx 2 highlights the tool tab and resets the other three. Sprites
        /// are reloaded on every call.
        /// </summary>
        private void OnShowUI(int idx)
        {
            Uptx.text = TSingleton<GameDataManager>.Instance.MainUITxs[idx];
            for (int i = 0; i < images.Length; i++)
            {
                images[i].sprite = i == idx ? ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(selectPath[i], "png")) :
                    ResTool.LoadNoInstantiate<Sprite>(ResTool.GetResPath(normalPath[i], "png"));
                txs[i].color = i == idx ? TSingleton<GameDataManager>.Instance.BlueColor : TSingleton<GameDataManager>.Instance.BlackColor;
            }
        }

        /// <summary>
        /// Each tab handler plays the click sound and opens its section with no payload, except the
        /// control tab, which sends a ControlBaseParame wrapping null.
        /// </summary>
        private void OnUserManagerBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            OpenMainUI(new ControlCommonParame(CONTROL_ENUM.UserManager));
        }

        private void OnControlUIBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            OpenMainUI(new ControlCommonParame(CONTROL_ENUM.ControlUI, new ControlBaseParame(null)));
        }

        private void OnToolManagerBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            OpenMainUI(new ControlCommonParame(CONTROL_ENUM.ToolManager));
        }

        private void OnPersonManagerBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            OpenMainUI(new ControlCommonParame(CONTROL_ENUM.PersonManager));
        }
    }
}
