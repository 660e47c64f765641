namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Marks a response router (NetBridge), which routes decoded responses to the handlers
    /// registered per command number.
    /// </summary>
    public interface IBridge
    {
    }
}
