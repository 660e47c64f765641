namespace MyopiaControl.Scripts
{
    /// <summary>
    /// State of a connected headset; the device reports it as State:h in 15006 (running_state).
    /// The code fixes GAME_PLAYING = 2 and GAME_RESULT = 3 (BluetoothData.SetOrientation's log,
    /// MControlMainLogic skipping state 3); the other numbers are this project's choice and the
    /// headset stand-in uses the same ones. DEFAULT (no bound device) and DISCONNECTED_WHILE are
    /// set by the tablet only.
    /// </summary>
    public enum BLUETOOTH_DEVICE_STATE
    {
        DEFAULT = -1,               //没有绑定的设备
        CONNECTED = 0,              //已连接
        PARAMING = 1,               //参数设置中
        GAME_PLAYING = 2,           //游戏中
        GAME_RESULT = 3,            //结算中
        GAME_PAUSE = 4,             //暂停中
        GAME_CHOISE = 5,            //训练选择中
        GAME_UPDATE = 6,            //更新中
        GAME_CHECKING = 7,          //检查中
        GAME_CHECK_ONE_FINISH = 8,  //一项检查完成
        DISCONNECTED_WHILE = 9,     //已断开
    }
}
