// STAND-IN ONLY (not a Unity API): the host side of the engine stand-in. The Player and the
// tests drive frames with PlayerLoop and set options with StandInSettings. All state is static
// in this assembly, so each AssemblyLoadContext that loads it gets a fresh engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private static bool s_QuitSent;

        /// <summary>Raised each frame after Start and before Update; the tween stand-in hooks here.</summary>
        public static event Action BeforeUpdate;

        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Scene root objects in creation order (a copy).</summary>
        public static IReadOnlyList<GameObject> SceneRoots
        {
            get { return Scene.Roots.ToArray(); }
        }

        /// <summary>
        /// One frame: Time.deltaTime from real time; Start for behaviours not started yet (active
        /// and enabled); BeforeUpdate; Update (active and enabled, creation order); due coroutines;
        /// end-of-frame coroutine steps in start order; deferred destroys.
        /// </summary>
        public static void RunFrame()
        {
            Time.NextFrame();

            foreach (MonoBehaviour b in Scene.Behaviours.ToArray())
            {
                if (!b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled)
                {
                    b.m_Started = true;
                    MethodInfo start = Messages.For(b.GetType()).Start;
                    if (start != null && Messages.Send(start, b) is System.Collections.IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }

            BeforeUpdate?.Invoke();

            foreach (MonoBehaviour b in Scene.Behaviours.ToArray())
            {
                MethodInfo update = Messages.For(b.GetType()).Update;
                if (update != null && b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled)
                {
                    Messages.Send(update, b);
                }
            }

            Coroutines.ResumeDue();
            Coroutines.RunEndOfFrame();
            Scene.ProcessDestroyQueue();
        }

        /// <summary>Sends OnApplicationQuit to every behaviour, once; also sets QuitRequested.</summary>
        public static void Quit()
        {
            QuitRequested = true;
            if (s_QuitSent)
            {
                return;
            }
            s_QuitSent = true;
            foreach (MonoBehaviour b in Scene.Behaviours.ToArray())
            {
                MethodInfo quit = Messages.For(b.GetType()).OnApplicationQuit;
                if (quit != null && !b.m_Destroyed)
                {
                    Messages.Send(quit, b);
                }
            }
        }
    }

    public static class StandInSettings
    {
        private static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();

        /// <summary>The value set with Set, else the environment variable, else defaultValue.</summary>
        public static string Get(string key, string defaultValue)
        {
            lock (s_Values)
            {
                if (s_Values.TryGetValue(key, out string v))
                {
                    return v;
                }
            }
            return Environment.GetEnvironmentVariable(key) ?? defaultValue;
        }

        public static void Set(string key, string value)
        {
            lock (s_Values)
            {
                s_Values[key] = value;
            }
        }
    }
}
