using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// String-keyed event hub. Dispatch is synchronous and runs the handlers registered for the
    /// command in registration order; Remove matches delegates by equality. Handlers may Regist and
    /// Remove during a dispatch: one added then runs from the next dispatch, one removed is skipped
    /// at once.
    /// </summary>
    public class Notifier
    {
        public delegate void Eventhandler(ref EventArguments e);

        private Dictionary<string, List<Eventhandler>> mHandlerDict = new Dictionary<string, List<Eventhandler>>();

        public void Regist(string cmd, Eventhandler handler)
        {
            List<Eventhandler> list;
            if (!mHandlerDict.TryGetValue(cmd, out list))
            {
                list = new List<Eventhandler>();
                mHandlerDict.Add(cmd, list);
            }
            list.Add(handler);
        }

        public void Remove(string cmd, Eventhandler handler)
        {
            List<Eventhandler> list;
            if (mHandlerDict.TryGetValue(cmd, out list))
            {
                list.Remove(handler);
            }
        }

        public void DispatchCmd(string cmd, object param = null)
        {
            List<Eventhandler> list;
            if (!mHandlerDict.TryGetValue(cmd, out list) || list.Count == 0)
            {
                return;
            }
            EventArguments e = new EventArguments();
            e.param = param;
            Eventhandler[] handlers = list.ToArray();
            for (int i = 0; i < handlers.Length; i++)
            {
                if (list.Contains(handlers[i]))
                {
                    handlers[i](ref e);
                }
            }
        }

        /// <summary>
        /// The value arrives as an IntValue; receivers unwrap it with (int)(e.param as IntValue).
        /// </summary>
        public void DispatchCmdInt(string cmd, int value)
        {
            DispatchCmd(cmd, IntValue.Get(value));
        }

        /// <summary>
        /// The value arrives as a FloatValue; receivers unwrap it with (float)(e.param as FloatValue).
        /// </summary>
        public void DispatchCmdFloat(string cmd, float value)
        {
            DispatchCmd(cmd, FloatValue.Get(value));
        }
    }
}
