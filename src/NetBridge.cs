/*
 * Keeps a table from command number to a set of response callbacks, held by one singleton per
 * derived bridge. Each subclass decides in Invoke how a response reaches that set. Regist and
 * Remove go through the set's AddDelay and RemoveDelay calls instead of editing it directly.
 * ClearAll empties every set before dropping the table.
 */
using System;
using System.Collections.Generic;

namespace MyopiaControl.Scripts
{
    #region Bridge

    public abstract class NetBridge<T> : SQSingleton<T>, IBridge where T : class, new()
    {
        //回调方法
        //缓存区，存放注册方法
        public Dictionary<int, XArray<Action<Resp>>> mMap = new Dictionary<int, XArray<Action<Resp>>>(128);

        public abstract void Invoke(int cmd, Resp stream);


        /// <summary>
        /// 注册方法cmd：回调ID，fn：回调方法
        /// </summary>
        public void Regist(int cmd, Action<Resp> fn)
        {
            if (fn == null) return;

            if (mMap.TryGetValue(cmd, out var fnSet))
            {
                fnSet.AddDelay(fn);
            }
            else
            {
                fnSet = new XArray<Action<Resp>>();
                fnSet.AddDelay(fn);
                mMap.Add(cmd, fnSet);
            }
        }

        /// <summary>
        /// 移除对应方法cmd: 回调ID  fn：回调方法
        /// </summary>
        public void Remove(int cmd, Action<Resp> fn)
        {
            XArray<Action<Resp>> fnSet = null;
            if (mMap.TryGetValue(cmd, out fnSet))
            {
                fnSet.RemoveDelay(fn);
            }
        }


        /// <summary>
        /// 移除所有注册监听
        /// </summary>
        public void ClearAll()
        {
            foreach (var item in mMap)
            {
                item.Value.ClearArray();
            }

            mMap.Clear();
        }
    }

    #endregion
}
