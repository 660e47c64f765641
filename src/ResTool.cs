/*
 * Loading helpers over Unity Resources: a synchronous load that returns the asset or an
 * instantiated copy, and a coroutine that loads asynchronously and passes the asset to a callback
 * inside an AssetRequest.
 */
using System;
using System.Collections;
using UnityEngine;
using libx;

namespace MyopiaControl.Scripts
{
    /// <summary>
    /// 资源加载普通unlilty API
    /// </summary>
    public static class ResTool
    {
        public static string GetResPath(string path, string suffix = null)
        {
            return path;
        }

        public static T Load<T>(string pathName) where T : UnityEngine.Object
        {
            // Each call creates a new instance from the loaded asset, so callers own the returned
            // copy.
            return GameObject.Instantiate<T>(LoadNoInstantiate<T>(pathName));
        }

        public static T LoadNoInstantiate<T>(string pathName) where T : UnityEngine.Object
        {
            return Resources.Load<T>(pathName);
        }

        public static void LoadAsyn<T>(string pathName, Action<AssetRequest> completed) where T : UnityEngine.Object
        {
        }

        /// <summary>
        /// Must be run as a coroutine. The callback runs once, after loading ends, and receives a
        /// null asset when nothing exists at the path.
        /// </summary>
        internal static IEnumerator LoadFromResourcesAsync<T>(string path, Action<AssetRequest> completed) where T : UnityEngine.Object
        {
            ResourceRequest wt = Resources.LoadAsync<T>(path);
            yield return wt;
            AssetRequest rq = new AssetRequest();
            rq.asset = wt.asset;
            completed(rq);
        }
    }
}
