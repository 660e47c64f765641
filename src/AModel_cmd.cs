namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Base of the list models. Each subclass has a GetData of its own (see IModel_cmd).
    /// </summary>
    public abstract class AModel_cmd
    {
    }
}
