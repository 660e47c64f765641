/*
 * Lazily created singleton around one AudioSource. The first read of Instance builds a GameObject
 * named ClickAudio holding an AudioSource and this component, and Awake caches that source.
 * IsMusicOn mutes the source for false and unmutes it for true.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class ClickAudio : MonoBehaviour
    {

        private AudioSource m_AudioSource;
        private static ClickAudio mInstance;
        public static ClickAudio Instance
        {
            get
            {
                if (mInstance == null)
                {
                    GameObject o = new GameObject("ClickAudio");
                    // The AudioSource is added before ClickAudio, so Awake, which runs as the
                    // component is added, can find it.
                    GameObjectTool.GetOrAddComponent<AudioSource>(o);
                    mInstance = GameObjectTool.GetOrAddComponent<ClickAudio>(o);
                }
                return mInstance;
            }
        }

        private void Awake()
        {
            m_AudioSource = GetComponent<AudioSource>();
        }

        private void OnDestroy()
        {

        }

        public void PlayAudio()
        {
            bool isOk = PlayerPrefsTool.MusicState;
        }

        public void PlayButtonAudio()
        {
            bool isOk = PlayerPrefsTool.MusicState;
        }

        public void IsMusicOn(bool value)
        {
            m_AudioSource.mute = !value;
        }
    }
}
