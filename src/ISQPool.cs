namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Untyped view of a pool (SQThreadSafePool).
    /// </summary>
    public interface ISQPool
    {
        void PutX(object item);
        object GetX();
        void Clear();
        void MakeReserveItems(int count);
        void MakeReserveItems(int count, bool aIsForceCreate);
    }
}
