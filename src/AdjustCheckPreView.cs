namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Guide step shown before the accommodation check (ADJUST_CHECK_PRE). The device reports it
    /// with the same check data as the check itself (SubGame.OnEOrientation), so it is shown the
    /// same way.
    /// </summary>
    public class AdjustCheckPreView : AdjustCheckView
    {
    }
}
