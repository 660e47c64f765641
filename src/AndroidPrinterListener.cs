/*
 * Receives printer callbacks from Java through com.unity3d.player.printer.ExPrinterListener. It
 * queues connection results onto GameControl's main-thread action queue, where they reach the
 * Printer singleton's ConnectedSucc or ConnectedFail.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class AndroidPrinterListener : AndroidJavaProxy
    {
        private AndroidJavaObject mAndroidJavaObject;

        public AndroidPrinterListener() : base("com.unity3d.player.printer.ExPrinterListener")
        {
        }

        public void OnError(string content)
        {
            Logger.LogError("OnError content:" + content);
            VSingleton< GameControl >.Instance.AddActionToMainThread(() => { });
        }


        public void OnConnectedSucc()
        {
            VSingleton< GameControl >.Instance.AddActionToMainThread(() =>
            {
                SQSingleton< Printer >.Instance.ConnectedSucc();
            });
        }

        /// <summary>
        /// Java must call this exact spelling, OnConeectedFail, for the failure to reach Printer.
        /// </summary>
        public void OnConeectedFail()
        {
            VSingleton< GameControl >.Instance.AddActionToMainThread(() =>
            {
                SQSingleton< Printer >.Instance.ConnectedFail();
            });
        }
    }
}
