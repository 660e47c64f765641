namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Base of the list models. Each subclass implements IModel_cmd.GetData itself.
    /// </summary>
    public abstract class AModel_cmd
    {
    }
}
