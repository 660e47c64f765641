namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Game type, shared with the headset (GameType:h) and the server (traintype and the check
    /// sort codes 4 to 9 that CheckChoiseView writes). NONE is only the "no game" default of
    /// SubGame.GameID and is never sent.
    /// </summary>
    public enum GAME_TYPE_ENUM
    {
        NONE = -1,
        ADJUST = 0,                     //调节训练
        SIMULTANEOUSVISION = 1,         //同时视训练
        BLEND = 2,                      //融合训练
        STEREO = 3,                     //立体视训练
        ADJUST_CHECK = 4,               //调节检查
        SIMULTANEOUSVISION_CHECK = 5,   //同时视检查
        BLEND_CHECK = 6,                //融合检查
        STEREO_CHECK = 7,               //立体视检查
        NRA_PRA_CHECK = 8,              //NRA/PRA检查
        EYE_POS_CHECK = 9,              //眼位检查
        ADJUST_CHECK_PRE = 10,          //调节检查引导 (SubGameCheckDataManager builds it with GameType 10)
    }
}
