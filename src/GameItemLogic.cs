/*
 * Drives the mini-game panel from notifier events. An open event carries the connected Bluetooth
 * device data, which is stored and passed to the panel when Active pops it onto the top of the UI
 * stack. A close event or a device reconnect event destroys the panel. A game-info event naming a
 * device address refreshes the panel's correct count, but only for the stored device. The
 * open/close listeners are paired between Init and Remove, and the other two between InitEvent and
 * RemoveEvent.
 */
namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 小游戏Logic
    /// </summary>
    public class GameItemLogic: BasePanelLogic
    {
        /// <summary>
        /// 小游戏面板
        /// </summary>
        private GameItemView mGameItemView;

        private BluetoothConnectedDeviceData ConnectedDeviceData;

        public GameItemLogic() : base(E_LogicName.GameItemLogic)
        {
        }

        public static E_LogicSceneType LogicType => E_LogicSceneType.Hall;

        /// <summary>
        /// 激活
        /// </summary>
        public override void Active()
        {
            base.Active();
            // The device data stored by OnOpen becomes the panel's parameter, so OnOpen must
            // assign it before calling Active.
            this.mView = UIPanelManager.PopTopPanel<BasePanel>(this, "PANEL_GAMEITEM_VIEW", this.ConnectedDeviceData);
            // The cast gives null if the popped panel is not a GameItemView, and OnSysGameInfo
            // checks for that before refreshing.
            this.mGameItemView = this.mView as GameItemView;
            Logger.Log("GameItemView is null?" + (this.mGameItemView != null ? "not null" : "null"));
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            PanelEventsCenter.sNotifier.Regist("PANEL_GAMEITEM_OPEN", this.OnOpen);
            PanelEventsCenter.sNotifier.Regist("PANEL_GAMEITEM_CLOSE", this.OnClose);
        }

        public override void InitEvent()
        {
            base.InitEvent();
            PanelEventsCenter.sNotifier.Regist("CHANGE_GAME_SYS_INFO", this.OnSysGameInfo);
            Bluetooth_Event.sNotifier.Regist("BLUETOOTH_CONNECTEDME", this.OnReConnectedMe);
        }

        private void OnReConnectedMe(ref EventArguments ea)
        {
            // Reuses the close handler, so a reconnect tears the panel down the same way an
            // explicit close event does.
            this.OnClose(ref ea);
        }

        public override void RemoveEvent()
        {
            base.RemoveEvent();
            PanelEventsCenter.sNotifier.Remove("CHANGE_GAME_SYS_INFO", this.OnSysGameInfo);
            Bluetooth_Event.sNotifier.Remove("BLUETOOTH_CONNECTEDME", this.OnReConnectedMe);
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Remove()
        {
            base.Remove();
            PanelEventsCenter.sNotifier.Remove("PANEL_GAMEITEM_OPEN", this.OnOpen);
            PanelEventsCenter.sNotifier.Remove("PANEL_GAMEITEM_CLOSE", this.OnClose);
        }

        /// <summary>
        /// 打开面板
        /// </summary>
        /// <param name="e"></param>
        private void OnOpen(ref EventArguments e)
        {
            this.ConnectedDeviceData = e.param as BluetoothConnectedDeviceData;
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

        private void OnSysGameInfo(ref EventArguments ea)
        {
            var mac = ea.param as string;
            // Events for any other address, or events arriving before any device was stored, are
            // ignored.
            if (this.ConnectedDeviceData != null && this.ConnectedDeviceData.Mac == mac)
            {
                if (this.mGameItemView != null)
                    this.mGameItemView.RefreshCorrectNumber();
            }
        }
    }
}
