// Stand-in for the DOTween plug-in (DG.Tweening): the Transform shortcuts the app uses, moving
// the value linearly over frames (ticked from PlayerLoop.BeforeUpdate). A tween always ends on a
// later frame, never while it is being created; Kill() stops it without OnComplete. A tween whose
// target is destroyed stops silently, as in DOTween's safe mode.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
    }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        public TweenCallback onComplete;

        internal bool m_Killed;

        /// <summary>Advances by dt; true when finished.</summary>
        internal abstract bool Tick(float dt);

        internal abstract void Complete();
    }

    public abstract class Tweener : Tween
    {
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> s_Active = new List<Tween>();
        private static bool s_Hooked;

        public static void Add(Tween t)
        {
            if (!s_Hooked)
            {
                s_Hooked = true;
                PlayerLoop.BeforeUpdate += Update;
            }
            s_Active.Add(t);
        }

        private static void Update()
        {
            foreach (Tween t in s_Active.ToArray())
            {
                if (t.m_Killed)
                {
                    continue;
                }
                bool finished;
                try
                {
                    finished = t.Tick(Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    finished = true;
                }
                if (finished && !t.m_Killed)
                {
                    t.m_Killed = true;
                    Fire(t);
                }
            }
            s_Active.RemoveAll(t => t.m_Killed);
        }

        public static void Fire(Tween t)
        {
            try
            {
                t.onComplete?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue,
            float duration, bool snapping = false)
        {
            // snapping is ignored here and in the other shortcuts; in DOTween, true rounds each
            // value to whole numbers, while here the values stay fractional.
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.position,
                v => target.position = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue,
            float duration, bool snapping = false)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.localPosition,
                v => target.localPosition = v, endValue, duration);
        }

        /// <summary>Only localPosition.x moves.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue,
            float duration, bool snapping = false)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target,
                () => new Vector3(target.localPosition.x, 0f, 0f),
                v =>
                {
                    Vector3 p = target.localPosition;
                    p.x = v.x;
                    target.localPosition = p;
                },
                new Vector3(endValue, 0f, 0f), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue,
            float duration)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.localScale,
                v => target.localScale = v, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        // Linear is the only ease here.
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        /// <summary>Replaces the completion callback.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete, it jumps to the end and calls OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.m_Killed)
            {
                return;
            }
            t.m_Killed = true;
            if (complete)
            {
                t.Complete();
                TweenManager.Fire(t);
            }
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// The type parameters play no part: only Vector3 values are tweened through the getter and
    /// setter, and no plug-in options are applied.
    /// </summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        private readonly UnityEngine.Object m_Target;
        private readonly Func<Vector3> m_Getter;
        private readonly Action<Vector3> m_Setter;
        private readonly Vector3 m_End;
        private readonly float m_Duration;
        private Vector3 m_Start;
        private float m_Elapsed;
        private bool m_Started;

        internal TweenerCore(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end,
            float duration)
        {
            m_Target = target;
            m_Getter = getter;
            m_Setter = setter;
            m_End = end;
            m_Duration = duration;
            TweenManager.Add(this);
        }

        internal override bool Tick(float dt)
        {
            if (m_Target == null)
            {
                m_Killed = true;
                return true;
            }
            if (!m_Started)
            {
                // The start value is taken on the first tick, as DOTween does.
                m_Started = true;
                m_Start = m_Getter();
            }
            m_Elapsed += dt;
            if (m_Duration <= 0f || m_Elapsed >= m_Duration)
            {
                m_Setter(m_End);
                return true;
            }
            // Progress here is always linear; DOTween's default ease is OutQuad, so the same tween
            // there moves fast at first and slows near the end.
            float k = m_Elapsed / m_Duration;
            m_Setter(m_Start + (m_End - m_Start) * k);
            return false;
        }

        internal override void Complete()
        {
            if (m_Target != null)
            {
                m_Setter(m_End);
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
    }
}
