using System;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// One timeout or repeat of XTimerFloat. objValue is the value given to SetTimeout. Cancel
    /// stops any further runs.
    /// </summary>
    public class TimeoutInfo
    {
        public object objValue;
        internal Action<TimeoutInfo> mCallback;
        internal float mInterval;
        internal float mLeftTime;
        /// <summary>
        /// Runs still to come; int.MaxValue means forever.
        /// </summary>
        internal int mLeftCount;
        internal bool mIsCanceled;

        public void Cancel()
        {
            mIsCanceled = true;
        }
    }
}
