namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Plain singleton for the managers: Instance creates the one T on first use. Subclasses
    /// override Init and Dispose and call the base.
    /// </summary>
    public class TSingleton<T> where T : class, new()
    {
        private static T sInstance;

        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new T();
                }
                return sInstance;
            }
        }

        public virtual void Init()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
