namespace MyopiaControl.Scripts
{
    /// <summary>
    /// A decoded message payload. GetData reads the fields from the stream and returns the model.
    /// </summary>
    public interface IModel_cmd
    {
        IModel_cmd GetData(DataStream reader);
    }
}
