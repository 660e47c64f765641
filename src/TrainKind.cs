namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Training kind: the tens digit of a server traintype ((GameType + 1) * 10 + ...).
    /// </summary>
    public enum TrainKind
    {
        Adjust = 1,         //调节训练
        Simultaneously = 2, //同时视训练
        RongHe = 3,         //融合训练
        LiTi = 4,           //立体视训练
    }
}
