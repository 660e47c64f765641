namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Data that can be filled from text.
    /// </summary>
    public interface ITxtData
    {
        ITxtData SetData(string content);
    }
}
