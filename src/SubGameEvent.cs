namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Device (headset) message numbers on which the device control panel refreshes its rows.
    /// Only GAME_STATE_CMD is fixed by the code (its handler reads Model_cmd_resp_bt_running_state).
    /// The others only trigger a refresh; they are the device messages that change what a row
    /// shows: the current parameters (15017, binds the person), the game state (15003, training
    /// progress), the game type (15012) and the pupil/jaw distance change (15019).
    /// </summary>
    public enum SubGameEvent
    {
        GAME_STATE_LIVE = 15003,            //e_orientation
        GAME_STATE_CMD = 15006,             //running_state
        GAMEE_NTERCAPACITY = 15012,         //change_gametype
        CMD_RESP_PARAM_CUR = 15017,         //sys_cur_param
        CMD_RESP_CHANGE_UP_PARAM = 15019,   //change_jp_complete
    }
}
