namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Direction of the E optotype, as the headset sends it in CurESignDir (1 left, 2 right,
    /// 3 up, 4 down, as StereoTrainingView documents) and as 25012 sends the answer back.
    /// </summary>
    public enum E_SIGN_DIR
    {
        LEFT = 1,
        RIGHT = 2,
        UP = 3,
        DOWN = 4,
    }
}
