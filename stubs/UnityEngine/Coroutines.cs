// Stand-in for Unity's coroutines. StartCoroutine runs the routine to its first yield; the player
// loop resumes it: null -> next frame, WaitForSeconds -> after that much game time,
// WaitForEndOfFrame -> at the end of the frame (in start order), an AsyncOperation / WWW /
// Coroutine -> once it is done, an IEnumerator -> run nested. A coroutine whose owner is
// destroyed or no longer active in the hierarchy is dropped.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal bool m_EndOfFrame;
        internal int m_ReadyFrame;
        internal float m_ResumeTime;
        internal Func<bool> m_Until;

        internal Coroutine()
        {
        }
    }

    internal static class Coroutines
    {
        // Start order.
        private static readonly List<Coroutine> s_All = new List<Coroutine>();
        private static bool s_InEndOfFrame;

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            s_All.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0)
                {
                    co.m_Done = true;
                    return;
                }
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                Wait(co, yielded);
                return;
            }
        }

        private static void Wait(Coroutine co, object yielded)
        {
            co.m_EndOfFrame = false;
            co.m_Until = null;
            co.m_ResumeTime = 0f;
            co.m_ReadyFrame = Time.frameCount + 1;
            switch (yielded)
            {
                case WaitForEndOfFrame _:
                    co.m_EndOfFrame = true;
                    co.m_ReadyFrame = s_InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                    break;
                case WaitForSeconds w:
                    co.m_ResumeTime = Time.time + w.m_Seconds;
                    break;
                case AsyncOperation op:
                    co.m_Until = () => op.isDone;
                    break;
                case WWW www:
                    co.m_Until = () => www.isDone;
                    break;
                case Coroutine other:
                    co.m_Until = () => other.m_Done;
                    break;
            }
        }

        private static bool OwnerGone(Coroutine co)
        {
            return co.m_Owner == null || !co.m_Owner.gameObject.activeInHierarchy;
        }

        /// <summary>After an object was deactivated or moved: stop what Unity would stop.</summary>
        public static void DropInactive()
        {
            foreach (Coroutine co in s_All)
            {
                if (!co.m_Done && OwnerGone(co))
                {
                    co.m_Done = true;
                }
            }
        }

        public static void ResumeDue()
        {
            foreach (Coroutine co in s_All.ToArray())
            {
                if (co.m_Done || co.m_EndOfFrame || Time.frameCount < co.m_ReadyFrame)
                {
                    continue;
                }
                if (OwnerGone(co))
                {
                    co.m_Done = true;
                    continue;
                }
                if (Time.time < co.m_ResumeTime || (co.m_Until != null && !co.m_Until()))
                {
                    continue;
                }
                Step(co);
            }
            s_All.RemoveAll(c => c.m_Done);
        }

        public static void RunEndOfFrame()
        {
            s_InEndOfFrame = true;
            try
            {
                foreach (Coroutine co in s_All.ToArray())
                {
                    if (co.m_Done || !co.m_EndOfFrame || Time.frameCount < co.m_ReadyFrame)
                    {
                        continue;
                    }
                    if (OwnerGone(co))
                    {
                        co.m_Done = true;
                        continue;
                    }
                    Step(co);
                }
            }
            finally
            {
                s_InEndOfFrame = false;
            }
            s_All.RemoveAll(c => c.m_Done);
        }
    }
}
