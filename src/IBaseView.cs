namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Marks a view behaviour (BaseView).
    /// </summary>
    public interface IBaseView
    {
    }
}
