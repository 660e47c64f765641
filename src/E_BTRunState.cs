namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Headset run state as compared with the State of 15006.
    /// </summary>
    public enum E_BTRunState
    {
        Running = 2,    //= BLUETOOTH_DEVICE_STATE.GAME_PLAYING
    }
}
