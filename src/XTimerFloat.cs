using System;
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Timeouts, repeats and per-frame update handlers, all driven by Tick on the main thread. A
    /// timeout or repeat first runs one interval after it is set. Anything added during a Tick
    /// runs from the next Tick; anything removed or cancelled during a Tick does not run again.
    /// An update handler returning true is removed.
    /// </summary>
    public class XTimerFloat
    {
        private List<TimeoutInfo> mTimeoutList = new List<TimeoutInfo>();
        private List<Func<float, bool>> mUpdateHandlerList = new List<Func<float, bool>>();

        public TimeoutInfo SetTimeout(Action<TimeoutInfo> callback, float seconds, object objValue = null)
        {
            return AddTimeout(callback, seconds, 1, objValue);
        }

        /// <summary>
        /// Runs the callback count times, every interval seconds; int.MaxValue runs it until
        /// cancelled.
        /// </summary>
        public TimeoutInfo InvokeRepeating(Action<TimeoutInfo> callback, float interval, int count)
        {
            return AddTimeout(callback, interval, count, null);
        }

        /// <summary>
        /// Safe on an info that already ran out or is running now.
        /// </summary>
        public void DelTimeout(TimeoutInfo info)
        {
            info.Cancel();
            mTimeoutList.Remove(info);
        }

        public void AddUpdateHandler(Func<float, bool> handler)
        {
            mUpdateHandlerList.Add(handler);
        }

        public void RemoveUpdateHandler(Func<float, bool> handler)
        {
            mUpdateHandlerList.Remove(handler);
        }

        public void Tick(float deltaTime)
        {
            TimeoutInfo[] timeouts = mTimeoutList.ToArray();
            for (int i = 0; i < timeouts.Length; i++)
            {
                TimeoutInfo info = timeouts[i];
                if (info.mIsCanceled)
                {
                    continue;
                }
                info.mLeftTime -= deltaTime;
                if (info.mLeftTime > 0)
                {
                    continue;
                }
                info.mLeftTime += info.mInterval;
                if (info.mLeftCount != int.MaxValue)
                {
                    info.mLeftCount--;
                }
                if (info.mLeftCount <= 0)
                {
                    DelTimeout(info);
                }
                info.mCallback(info);
            }
            mTimeoutList.RemoveAll(info => info.mIsCanceled);

            Func<float, bool>[] handlers = mUpdateHandlerList.ToArray();
            for (int i = 0; i < handlers.Length; i++)
            {
                if (!mUpdateHandlerList.Contains(handlers[i]))
                {
                    continue;
                }
                if (handlers[i](deltaTime))
                {
                    mUpdateHandlerList.Remove(handlers[i]);
                }
            }
        }

        private TimeoutInfo AddTimeout(Action<TimeoutInfo> callback, float interval, int count, object objValue)
        {
            TimeoutInfo info = new TimeoutInfo();
            info.mCallback = callback;
            info.mInterval = interval;
            info.mLeftTime = interval;
            info.mLeftCount = count;
            info.objValue = objValue;
            mTimeoutList.Add(info);
            return info;
        }
    }
}
