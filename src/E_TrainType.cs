namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Training category as TrainingTimeView compares it: the tens digit of a traintype.
    /// </summary>
    public enum E_TrainType
    {
        TP_Regulation = 1,  //调节训练
        TP_Convergence = 2, //集合训练
        TP_Merge = 3,       //融像训练
        TP_Stereopsis = 4,  //立体视训练
    }
}
