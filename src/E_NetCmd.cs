namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Device (headset) message numbers registered on InnerNetBridge by Bluetooth. A class of int
    /// constants rather than an enum, because Regist takes an int and the callers pass no cast.
    /// Each name is its number (see NetProtocols.cmd_resp_bt_*).
    /// </summary>
    public static class E_NetCmd
    {
        public const int E_15000 = 15000;   //connected_confirmed
        public const int E_15006 = 15006;   //running_state
        public const int E_15008 = 15008;   //is_need_update
        public const int E_15009 = 15009;   //update_apk_errorcrc32
        public const int E_15011 = 15011;   //confirm_update_apk
        public const int E_15012 = 15012;   //change_gametype
        public const int E_15026 = 15026;   //b_receive_over
        public const int E_15027 = 15027;   //sys_b_other_info
        public const int E_15028 = 15028;   //sys_b_log
        public const int E_15029 = 15029;   //motor_error
        public const int E_19998 = 19998;   //heart
        public const int E_19999 = 19999;   //serial_error
    }
}
