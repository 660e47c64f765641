/*
 * First step of changing the phone number. The user retypes the current number, asks for a
 * verification code, and must enter that code before moving on. The request button starts a
 * 60-second cooldown that Update shows on the button. The code sent back by the server arrives
 * through SetTelphoneCode from PChangePhoneLogic. A matching code hides this panel and opens the
 * new-phone panel, while back returns to the person main panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class PChangePhoneView : BasePanelAdapter
    {
        private GameObject PChangePhoneGo;
        /// <summary>
        /// Seconds left before another code may be requested; 0 or less means the button is ready.
        /// </summary>
        float mFindCodeCd;
        /// <summary>
        /// Last code received from the server. It is null until one arrives, so OnLastBt rejects
        /// every input before that.
        /// </summary>
        string Code;
        public InputField TelephoneInput;
        public InputField CodeInput;
        private Button LastBt;
        private Button FindCodeBt;
        private Text FindCodeBtTx;
        private Button BackBt;

        public static string PanelName
        {
            get { return "PANEL_PCHANGEPHONE_VIEW"; }
        }

        public PChangePhoneView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/PresonUI/PChangePhonePanel");
        }

        public override void Init()
        {
            PChangePhoneGo = GameObjectTool.FindChildObj(Root, "PChangePhoneGo");
            TelephoneInput = GameObjectTool.GetChildUIScript<InputField>(Root, "PChangePhoneGo/TelephoneInput");
            CodeInput = GameObjectTool.GetChildUIScript<InputField>(Root, "PChangePhoneGo/CodeInput");
            LastBt = GameObjectTool.GetChildUIScript<Button>(Root, "PChangePhoneGo/LastBt");
            FindCodeBt = GameObjectTool.GetChildUIScript<Button>(Root, "PChangePhoneGo/FindCodeBt");
            BackBt = GameObjectTool.GetChildUIScript<Button>(Root, "TitleImg/BackBt");
            FindCodeBtTx = GameObjectTool.GetChildUIScript<Text>(Root, "PChangePhoneGo/FindCodeBt/Text");
            mFindCodeCd = 0;
        }


        public override void InitEvent()
        {
            base.InitEvent();
            LastBt.onClick.AddListener(OnLastBt);
            FindCodeBt.onClick.AddListener(OnFindCodeBt);
            BackBt.onClick.AddListener(OnBackBt);
        }

        public override bool Update()
        {
            // Example: the count is set to 60 at the request, and after 0.6 s of frames it is
            // 59.4, so the label reads 重新发送(59) ("Resend (59)"). The sprite swap only happens
            // while the label still shows the default text, so it runs on the first counting frame
            // only.
            if (mFindCodeCd > 0)
            {
                mFindCodeCd -= Time.deltaTime;
                if (FindCodeBtTx.text == "获取验证码")
                {
                    FindCodeBt.gameObject.GetComponent<Image>().sprite = ResTool.LoadNoInstantiate<Sprite>(
                        ResTool.GetResPath("UI/Sprites/Common/anniu_weidianliang", "png"));
                }

                GameObjectTool.SetText(FindCodeBtTx, $"重新发送({Mathf.FloorToInt(mFindCodeCd)})");
            }
            else if (FindCodeBtTx.text != "获取验证码")
            {
                FindCodeBt.gameObject.GetComponent<Image>().sprite = ResTool.LoadNoInstantiate<Sprite>(
                    ResTool.GetResPath("UI/Sprites/Common/anniu", "png"));
                GameObjectTool.SetText(FindCodeBtTx, "获取验证码");
            }

            return true;
        }

        public override void OnShow()
        {
            base.OnShow();
            // Only the input fields are cleared; Code and the cooldown stay across hiding and
            // showing.
            TelephoneInput.text = string.Empty;
            CodeInput.text = string.Empty;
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

        private void OnLastBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // This is plain string equality, so extra spaces or a different code bring up the tip
            // and keep the panel open.
            if (CodeInput.text != Code)
            {
                TipPanelParam param =
                    TipPanelParam.Get().Init("提示", "请输正确的验证码", "确认", () => {return; });
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
                return;
            }

        
            UIPanelManager.HidePanel(this);
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_PCHANGENEWPHONE_OPEN);
        }

        private void OnBackBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this);
            PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_PERSONMIAN_OPEN);
        }

        private void OnFindCodeBt()
        {
            // Clicks during the cooldown are ignored, and no button sound is played.
            if (mFindCodeCd > 0)
            {
                return;
            }

            SourceManager.Instance.PlayButtonAudio();

            string telphone = UserManager.Telphone;
            string input = TelephoneInput.text;

            // The typed number must exactly equal the stored UserManager.Telphone and pass
            // Tool.CheckPhoneIsAble. Otherwise a tip asks for the original number and no cooldown
            // starts.
            if (input != telphone || !Tool.CheckPhoneIsAble(input))
            {
                TipPanelParam param =
                    TipPanelParam.Get().Init("提示", "请输入原来的手机号码", "确认", () => { return; });
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
                return;
            }

            // The cooldown starts before sending, so a request that gets no reply still locks the
            // button for 60 seconds.
            mFindCodeCd = 60;

            new REQ_cmd_telphonecode_req(input).Send();
        }

        internal void SetTelphoneCode(Model_cmd_telphonecode_suc model)
        {
            Code = model.code;
        }
    }
}
