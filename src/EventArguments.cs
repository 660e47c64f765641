namespace MyopiaControl.Scripts
{
    /// <summary>
    /// What a Notifier dispatch hands to its handlers.
    /// </summary>
    public struct EventArguments
    {
        public object param;
    }
}
