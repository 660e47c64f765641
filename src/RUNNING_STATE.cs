namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Run command sent to the headset as State:h in 25006 (running_state). The numbers are this
    /// project's choice; the headset stand-in uses the same ones.
    /// </summary>
    public enum RUNNING_STATE
    {
        PAUSE = 1,      //暂停
        RESUME = 2,     //继续
        OVER = 3,       //结束训练
        OVER_STEP = 4,  //结束当前一步
    }
}
