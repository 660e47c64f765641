namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Marks a pool (SQThreadSafePool).
    /// </summary>
    public interface ISQPool
    {
    }
}
