namespace MyopiaControl.Scripts
{
    public interface IDispose
    {
        void Dispose();
    }
}
