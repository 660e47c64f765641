using UnityEngine;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Behaviour singleton: on first use Instance creates a GameObject named after T, kept across
    /// scene loads, and adds T to it.
    /// </summary>
    public class VSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T sInstance;

        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    sInstance = go.AddComponent<T>();
                }
                return sInstance;
            }
        }

        public virtual void Dispose()
        {
        }
    }
}
