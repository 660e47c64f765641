namespace MyopiaControl.Scripts
{
    /// <summary>
    /// A decoded message payload. Each model reads its fields from the stream in its own GetData,
    /// which returns the model.
    /// </summary>
    public interface IModel_cmd
    {
    }
}
