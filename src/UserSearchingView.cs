/*
 * Collects a verification code to bind an existing user. OnShow reads UserSearchViewMod from the
 * panel parameters and shows the masked phone number. Typed characters are mirrored one per box in
 * mCodeTxs. Confirm sends a bind request with pid, the code and codeId, but only when exactly six
 * characters were entered. Resend asks for a new code and starts a 60-second cool-down that Update
 * counts down on the button label.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace MyopiaControl.Scripts
{
    public class UserSearchingView : BasePanelAdapter
    {
        public static string PanelName => "PANEL_USERSEARCHING_VIEW";

        Button CloseBt;
        Button ConfirmBt;
        Button AgainSendBt;
        Text AgainSendBtTx;
        Text phoneChangeTx;
        InputField mCodeIpt;
        Text[] mCodeTxs;

        /// <summary>
        /// Seconds left before resend is allowed again. Each resend sets it to 60, and OnShow
        /// resets it to 0.
        /// </summary>
        float mFindCodeCd = 0.0f;

        UserSearchViewMod mParam;

        public UserSearchingView()
        {
            this.panelType = EPanelType.Content;
            this.panelLevel = 1;

            SetPanelPrefabPath("UI/UserManager/SearchingPanel");
        }

        public override void Init()
        {
            CloseBt = GameObjectTool.GetChildUIScript<Button>(Root, "Bg/CloseBt");
            ConfirmBt = GameObjectTool.GetChildUIScript<Button>(Root, "Bg/ConfirmBt");
            AgainSendBt = GameObjectTool.GetChildUIScript<Button>(Root, "Bg/AgainSendBt");
            AgainSendBtTx = GameObjectTool.GetChildUIScript<Text>(Root, "Bg/AgainSendBt");
            phoneChangeTx = GameObjectTool.GetChildUIScript<Text>(Root, "Bg/phoneChangeTx");
            mCodeIpt = GameObjectTool.GetChildUIScript<InputField>(Root, "Bg/InputField");
            mCodeTxs = GameObjectTool.FindChildObj(Root, "Bg/codeTxs").transform.GetComponentsInChildren<Text>();
        }

        public override void InitEvent()
        {
            base.InitEvent();
            CloseBt.onClick.AddListener(OnCloseBt);
            ConfirmBt.onClick.AddListener(OnConfirmBt);
            AgainSendBt.onClick.AddListener(OnAgainSendBt);

            mCodeIpt.onValueChanged.AddListener(OnInputChange);
        }

        public override void OnShow()
        {
            mParam = m_params as UserSearchViewMod;
            base.OnShow();
            mFindCodeCd = 0.0f;
            // Keeps the first three digits and everything from index 7 on. For example,
            // "12345678901" shows as "123****8901".
            phoneChangeTx.text = "我们已将手机号“<color=#0F76FC>" + mParam.phone.Substring(0, 3) + "****" + mParam.phone.Substring(7) + "</color>”发送4位数验证码，请将验证码填写在下方";
            mCodeIpt.text = "";
        }

        public override bool Update()
        {
            if (mFindCodeCd >= 0.0f)
            {
                mFindCodeCd -= Time.deltaTime;
                // The label shows the whole seconds left, for example 59.98 becomes "(59)".
                GameObjectTool.SetText(AgainSendBtTx, string.Format("重新发送({0})",Mathf.FloorToInt(mFindCodeCd)));
                AgainSendBtTx.color = new Color32(00, 00, 00, 255);
            }
            else if (AgainSendBtTx.text != "重新发送")
            {
                GameObjectTool.SetText(AgainSendBtTx, "重新发送");
                AgainSendBtTx.color = new Color32(00, 00, 00, 255);
            }

            return true;
        }

        /// <summary>
        /// Box i gets character i of the input or is cleared. For example, "12" fills boxes 0 and 1
        /// and empties boxes 2 to 5.
        /// </summary>
        private void OnInputChange(string value)
        {
            // 每个字符隔开
            int cnt = value.Length;
            for (var i = 0; i < 6; i++)
            {
                if(i < cnt)
                {
                    mCodeTxs[i].text = value[i].ToString();
                }
                else
                {
                    mCodeTxs[i].text = "";
                }
            }
        }

        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnDestroy()
        {
        }


        // 释放
        public override void Dispose()
        {
            base.Dispose();
        }


        private void OnCloseBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            UIPanelManager.HidePanel(this, true);
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_USERADDPARAME_OPEN", null);
        }

        public void OnConfirmErr()
        {
            TipPanelParam tipPanelParam = TipPanelParam.Get().Init("提示",
                                            "验证码错误", "确认", () =>
                                            {

                                            });
            PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN",
                                               tipPanelParam);
            // Clears the input and the six boxes together, so the boxes never show a rejected
            // code.
            mCodeIpt.text = "";
            OnInputChange("");
        }
        private void OnConfirmBt()
        {
            SourceManager.Instance.PlayButtonAudio();

            string code = mCodeIpt.text;

            // Any length other than six shows the error tip locally and sends nothing.
            if (code.Length != 6)
            {
                OnConfirmErr();
                return;
            }

            REQ_cmd_peoplesomebind_req oREQ_CMD_PEOPLESOMEBIND_REQ = new REQ_cmd_peoplesomebind_req(mParam.pid,  code, mParam.codeId);
            oREQ_CMD_PEOPLESOMEBIND_REQ.Send();
        }

        private void OnAgainSendBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Ignores presses during the cool-down, so only one code request goes out per 60
            // seconds.
            if (mFindCodeCd > 0)
            {
                return;
            }

            // Requests a new code using the same phone and name, then restarts the 60-second
            // cool-down.
            new REQ_cmd_peoplesome_req(mParam.phone,mParam.name).Send();

            mFindCodeCd = 60.0f;
        }
    }

    /// <summary>
    /// Immutable after construction. It carries pid and codeId for the bind request, and phone and
    /// name for the masked text and for resending.
    /// </summary>
    public class UserSearchViewMod
    {
        public uint pid
        {
            get;
            private set;
        }

        public uint codeId
        {
            get;
            private set;
        }

        public string phone
        {
            get;
            private set;
        }

        public string name
        {
            get;
            private set;
        }

        public UserSearchViewMod(uint pid, uint codeId, string phone, string name)
        {
            this.pid = pid;
            this.codeId = codeId;
            this.phone = phone;
            this.name = name;
        }
    }
}
