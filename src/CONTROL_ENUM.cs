namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Page of the main control screen; ControlCommonView uses the value as the index of its
    /// bottom buttons.
    /// </summary>
    public enum CONTROL_ENUM
    {
        UserManager = 0,    //用户管理
        ControlUI = 1,      //控制
        ToolManager = 2,    //仪器管理
        PersonManager = 3,  //个人中心
    }
}
