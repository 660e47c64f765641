namespace MyopiaControl.Scripts
{
    /// <summary>
    /// An entry of a list model.
    /// </summary>
    public interface IModel_cmd_item
    {
    }
}
