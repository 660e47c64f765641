// Stand-in for the engine components the app touches: Camera, Canvas, AudioSource, Animator.
// Nothing renders or plays; the values are only stored.
using System;

namespace UnityEngine
{
    [PrefabWidget]
    public sealed class Camera : Behaviour
    {
        public int cullingMask { get; set; } = -1;

        public float nearClipPlane { get; set; } = 0.3f;

        /// <summary>No projection here: the point comes back unchanged.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            var c = (Camera)source;
            cullingMask = c.cullingMask;
            nearClipPlane = c.nearClipPlane;
        }
    }

    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }

        public int sortingOrder { get; set; }

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            var c = (Canvas)source;
            overrideSorting = c.overrideSorting;
            sortingOrder = c.sortingOrder;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool mute { get; set; }

        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    [PrefabWidget]
    public sealed class Animator : Behaviour
    {
    }
}
