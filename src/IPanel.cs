namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Marks a panel (BasePanel).
    /// </summary>
    public interface IPanel
    {
    }
}
