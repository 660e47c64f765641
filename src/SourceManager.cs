/*
 * Plays background music, interface sounds and status prompts through three audio sources on one
 * lazily created object. Each play method returns silently when PlayerPrefsTool.MusicState is
 * false. The status prompts are rate-limited by timestamps, so repeated events do not stack the
 * same sound.
 */
using System;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class SourceManager : MonoBehaviour
    {
        AudioSource _m_AudioSource;
        AudioSource _m_BgAudioSource;
        AudioSource _m_SpecialAudioSource;

        private static SourceManager mInstance;

        public static SourceManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    // The AudioSource is added before SourceManager because Awake, which runs as
                    // the component is added, takes the first AudioSource as the effects source.
                    GameObject newGameObject = new GameObject("SourceManager");
                    newGameObject.GetOrAddComponent<AudioSource>();
                    mInstance = newGameObject.GetOrAddComponent<SourceManager>();
                }
                return mInstance;
            }
        }

        private static DateTime PlayConnectSuceedTm;
        private static DateTime PlayDisconnectedTm;

        private void Awake()
        {
            _m_AudioSource = GetComponent<AudioSource>();
            // Two more sources are added so background music and the connect sound do not share
            // the effects source.
            _m_BgAudioSource = gameObject.AddComponent<AudioSource>();
            _m_SpecialAudioSource = gameObject.AddComponent<AudioSource>();
            // The connect timestamp starts far in the past, so the first success sound plays at
            // once. The disconnect timestamp starts at the current time, which holds back the
            // prompts that use it for their first seconds.
            PlayConnectSuceedTm = new DateTime(2000, 1, 1, 0, 0, 0);
            PlayDisconnectedTm = DateTime.Now;
        }

        private void OnDestroy()
        {
        }

        public void PlayBgAudio(AudioClip ac)
        {
            if (!PlayerPrefsTool.MusicState)
            {
                return;
            }
            _m_BgAudioSource.clip = ac;
            // Assigning a clip and calling Play replaces whatever background track was running.
            _m_BgAudioSource.loop = true;
            _m_BgAudioSource.Play();
        }

        public void StopBgAudio()
        {
            _m_BgAudioSource.Stop();
        }

        public void EventIsMusicOn(bool value)
        {
            _m_BgAudioSource.mute = !value;
        }

        public void PlayAudio(AudioClip ac)
        {
            if (!PlayerPrefsTool.MusicState)
            {
                return;
            }
            _m_AudioSource.PlayOneShot(ac);
        }

        public void PlayButtonAudio()
        {
            if (!PlayerPrefsTool.MusicState)
            {
                return;
            }
            _m_AudioSource.PlayOneShot(ResTool.LoadNoInstantiate<AudioClip>(ResTool.GetResPath("Video/button", "mp3")));
        }

        public void PlayConnectSuceed()
        {
            if (!PlayerPrefsTool.MusicState)
            {
                return;
            }
            // Whole seconds are compared after integer division, so a gap of 5.9 s counts as 5 and
            // is held back; the gap must reach 6 s.
            if ((DateTime.Now - PlayConnectSuceedTm).Ticks / TimeSpan.TicksPerSecond > 5)
            {
                _m_SpecialAudioSource.PlayOneShot(ResTool.LoadNoInstantiate<AudioClip>(ResTool.GetResPath("Video/ConnectSuceed", "mp3")));
                PlayConnectSuceedTm = DateTime.Now;
            }
        }

        public void PlayDisconnected()
        {
            if (!PlayerPrefsTool.MusicState)
            {
                return;
            }
            // The disconnect, input-control and update prompts share this timestamp, so playing
            // any of them delays the others.
            if ((DateTime.Now - PlayDisconnectedTm).Ticks / TimeSpan.TicksPerSecond > 5)
            {
                _m_AudioSource.PlayOneShot(ResTool.LoadNoInstantiate<AudioClip>(ResTool.GetResPath("Video/Disconnected", "mp3")));
                PlayDisconnectedTm = DateTime.Now;
            }
        }

        public void PlayChangeInputControl(int v)
        {
            if (!PlayerPrefsTool.MusicState)
            {
                return;
            }
            // Here the whole-second gap only has to exceed one, so 2 s is enough.
            if ((DateTime.Now - PlayDisconnectedTm).Ticks / TimeSpan.TicksPerSecond > 1)
            {
                string path = "";
                // Values 1 and 2 select the closing sounds for keyboard and voice, and 3 and 4
                // select the opening ones.
                switch (v)
                {
                    case 1:
                        path = "Video/close_keyboard";
                        break;
                    case 2:
                        path = "Video/close_voice";
                        break;
                    case 3:
                        path = "Video/open_keyboard";
                        break;
                    case 4:
                        path = "Video/open_voice";
                        break;
                }

                _m_AudioSource.PlayOneShot(ResTool.LoadNoInstantiate<AudioClip>(ResTool.GetResPath(path, "mp3")));
                PlayDisconnectedTm = DateTime.Now;
            }
        }

        public void PlayWillBeUpdate()
        {
            if (!PlayerPrefsTool.MusicState)
            {
                return;
            }

            if ((DateTime.Now - PlayDisconnectedTm).Ticks / TimeSpan.TicksPerSecond > 5)
            {
                _m_AudioSource.PlayOneShot(ResTool.LoadNoInstantiate<AudioClip>(ResTool.GetResPath("Video/WillBeUpdate", "mp3")));
                PlayDisconnectedTm = DateTime.Now;
            }
        }

        /// <summary>
        /// Mutes or unmutes the effects and background sources; the source used for the connect
        /// sound is left as it is.
        /// </summary>
        public void IsMusicOn(bool value)
        {
            _m_AudioSource.mute = !value;
            EventIsMusicOn(value);
        }
    }
}
