namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Marks data that can be filled from text (VersionConfig.SetData).
    /// </summary>
    public interface ITxtData
    {
    }
}
