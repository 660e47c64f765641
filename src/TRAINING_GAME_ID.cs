namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Game id of an ADJUST training game, as the headset sends it (GameID:h); matches
    /// SubGame.CreateAdjustSysData and SubGameConfig.Train_Game_DescribeStrs. 5 is unused.
    /// </summary>
    public enum TRAINING_GAME_ID
    {
        E = 0,
        MICE_EAT_COOKIES = 1,
        RINGTOSS = 2,
        SHOOT_TARGET = 3,
        SHOPPING = 4,
        BOMB_DISPOSAL_EXPERT = 6,
        CUBE = 7,
    }
}
