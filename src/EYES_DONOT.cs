namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Which eye (SubGameConfig.GetEye).
    /// </summary>
    public enum EYES_DONOT
    {
        LEFT,   //左眼
        RIGHT,  //右眼
        BOTH,   //双眼
    }
}
