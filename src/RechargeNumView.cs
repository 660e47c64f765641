/*
 * Shows the form for entering how many training sessions to add for a player. The PlayerUnit
 * arrives as the panel parameter in OnShow, and its name fills the prompt text. The confirm button
 * checks the input and sends REQ_cmd_peoplerecharge_req with the player's Pid and the count. The
 * panel does not close here; RechargeNumLogic hides it after the success reply.
 */
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class RechargeNumView : BasePanelAdapter
    {
        public static string PanelName => "PANEL_RECHARGENUM_VIEW";
        private PlayerUnit mPlayer;

        private Button ConfrimBt;
        private Button CloseBt;
        private Text mTxMsg;
        private InputField mAddNumInput;
        public RechargeNumView()
        {
            panelType = EPanelType.Content;
            panelLevel = 1;
            SetPanelPrefabPath("UI/UserManager/RechargeNumPanel");
        }
        public override void Init()
        {
            // These child paths under Root must match the RechargeNumPanel prefab, or the lookups
            // find nothing.
            mTxMsg = GameObjectTool.GetChildUIScript<Text>(Root, "Bg/numTx");
            ConfrimBt = GameObjectTool.GetChildUIScript<Button>(Root, "Bg/ConfrimBt");
            CloseBt = GameObjectTool.GetChildUIScript<Button>(Root, "Bg/CloseBt");
            mAddNumInput = GameObjectTool.GetChildUIScript<InputField>(Root, "Bg/AddNumInput");
        }
        public override void InitEvent()
        {
            base.InitEvent();
            ConfrimBt.onClick.AddListener(OnConfrimBt);
            CloseBt.onClick.AddListener(OnCloseBt);
        }
        public override void OnHide()
        {
            base.OnHide();
        }

        public override void OnShow()
        {
            base.OnShow();
            // The parameter is read again on every show, so reopening the panel for another player
            // updates both the prompt and the Pid used by the next request.
            mPlayer = m_params as PlayerUnit;
            mTxMsg.text = string.Format("您即将为{0}用户增加训练次数", mPlayer.Name);
        }

        public override void OnDestroy()
        {
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        public void OnConfrimBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            uint traiNnum = 0;
            // uint.TryParse rejects empty text, non-digits and values above uint.MaxValue, so
            // "abc" or "4294967296" fall to the outer else and get the "enter correctly" tip,
            // while "5" parses to 5 and is sent.
            if (uint.TryParse(mAddNumInput.text, out traiNnum))
            {
                // Zero parses successfully but is refused with its own tip, so only counts of 1 or
                // more reach the server.
                if (traiNnum > 0)
                {
                    new REQ_cmd_peoplerecharge_req(mPlayer.Pid, traiNnum).Send();
                }
                else
                {
                    TipPanelParam param = TipPanelParam.Get().Init("提示", "增加训练的次数需大于0", "确认", () =>
                    {

                    });
                    PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
                }
            }
            else
            {
                TipPanelParam param = TipPanelParam.Get().Init("提示", "请正确输入增加次数", "确认", () =>
                {

                });
                PanelEventsCenter.sNotifier.DispatchCmd(PanelEvents.PANEL_TIP_OPEN, param);
            }
        }

        void OnCloseBt()
        {
            SourceManager.Instance.PlayButtonAudio();
            // Closing only hides the panel, and nothing in this view clears the typed text before
            // the next showing.
            UIPanelManager.HidePanel(this, true);
        }

    }
}
