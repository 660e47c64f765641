/*
 * Opens and closes the sound settings panel on notifier events and routes the device's sound
 * replies to it. The PlayerUnit from the open event is stored and passed to the panel in Active.
 * The get-sound reply fills the open panel with the device's current values. The change-sound
 * reply shows a tip saying whether the change worked. The open/close listeners are paired between
 * Init and Remove, and the network listeners between InitEvent and RemoveEvent.
 */
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 声音设置
    /// </summary>
    public class SoundSettingLogic: BasePanelLogic
    {
        /// <summary>
        /// 面板
        /// </summary>
        private SoundSettingView mSoundSettingView;

        /// <summary>
        /// 玩家
        /// </summary>
        private PlayerUnit mPlayer;

        public SoundSettingLogic() : base(E_LogicName.SoundSettingLogic)
        {
        }

        public static E_LogicSceneType LogicType => E_LogicSceneType.Hall;

        public override void Active()
        {
            base.Active();
            // Uses the player stored by OnOpen, so OnOpen must set it before calling Active.
            this.mView = UIPanelManager.PopTopPanel<BasePanel>(this, SoundSettingView.PanelName, this.mPlayer);
            this.mSoundSettingView = this.mView as SoundSettingView;
        }

        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_SOUNDSETTING_OPEN", this.OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_SOUNDSETTING_CLOSE", this.OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_resp_bt_get_sound_complete, this.OnGetSoundComplete);
            SQSingleton<InnerNetBridge>.Instance.Regist(NetProtocols.cmd_resp_bt_change_sound_complete, this.OnChangeSoundComplete);
        }

        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_SOUNDSETTING_OPEN", this.OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_SOUNDSETTING_CLOSE", this.OnClose);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_resp_bt_get_sound_complete, this.OnGetSoundComplete);
            SQSingleton<InnerNetBridge>.Instance.Remove(NetProtocols.cmd_resp_bt_change_sound_complete, this.OnChangeSoundComplete);
        }

        private void OnChangeSoundComplete(Resp resp)
        {
            var model = resp.model as Model_cmd_resp_bt_change_sound_complete;
            // Only State 0 counts as success. A reply of another type, or any other state, shows
            // the failure tip.
            if (model != null && model.State == 0)
            {
                var param = TipPanelParam.Get().Init("提示", "声音设置成功！", "确认", () =>
                {
                    // Confirming the success tip hides the settings panel. The failure tip's
                    // confirm does nothing further.
                    UIPanelManager.HidePanel(this.mView, true);
                });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
            }
            else
            {
                var param = TipPanelParam.Get().Init("提示", "声音设置失败！", "确认", () => { });
                PanelEventsCenter.sNotifier.DispatchCmd("PANEL_TIP_OPEN", param);
            }
        }

        private void OnGetSoundComplete(Resp resp)
        {
            var model = resp.model as Model_cmd_resp_bt_get_sound_complete;
            // Replies that arrive while no panel is open are dropped.
            if (model != null && this.mView != null)
            {
                (this.mView as SoundSettingView).SyncShow(model);
            }
        }

        /// <summary>
        /// 打开面板
        /// </summary>
        /// <param name="e"></param>
        private void OnOpen(ref EventArguments e)
        {
            this.mPlayer = e.param as PlayerUnit;
            this.Active();
        }

        /// <summary>
        /// 关闭面板
        /// </summary>
        /// <param name="e"></param>
        private void OnClose(ref EventArguments e)
        {
            Logger.Log($"OnClose GameItemLogic {this.mView != null}");

            UIPanelManager.DestroyPanel(this.mView);
        }
    }
}
