namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Plain singleton, the same as TSingleton: Instance creates the one T on first use.
    /// </summary>
    public class SQSingleton<T> : TSingleton<T> where T : class, new()
    {
    }
}
