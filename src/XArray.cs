using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// A set of items whose changes are queued: AddDelay and RemoveDelay only record the change,
    /// and Flush applies the recorded changes in order. Count and the indexer read the flushed
    /// items.
    /// </summary>
    public class XArray<T>
    {
        private List<T> mList = new List<T>();
        private List<KeyValuePair<bool, T>> mDelayList = new List<KeyValuePair<bool, T>>();

        public int Count
        {
            get { return mList.Count; }
        }

        public T this[int index]
        {
            get { return mList[index]; }
        }

        public void AddDelay(T item)
        {
            mDelayList.Add(new KeyValuePair<bool, T>(true, item));
        }

        public void RemoveDelay(T item)
        {
            mDelayList.Add(new KeyValuePair<bool, T>(false, item));
        }

        public void Flush()
        {
            for (int i = 0; i < mDelayList.Count; i++)
            {
                T item = mDelayList[i].Value;
                if (mDelayList[i].Key)
                {
                    mList.Add(item);
                }
                else
                {
                    mList.Remove(item);
                }
            }
            mDelayList.Clear();
        }

        public void ClearArray()
        {
            mList.Clear();
            mDelayList.Clear();
        }
    }
}
