namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Marks a behaviour with a Dispose of its own (LoadingTextExpand).
    /// </summary>
    public interface IDispose
    {
    }
}
