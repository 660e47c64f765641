namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Plain singleton: Instance creates the one T on first use. Init and Dispose are only called
    /// by the code that needs them.
    /// </summary>
    public class SQSingleton<T> where T : class, new()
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
