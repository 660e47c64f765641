/*
 * Receives callbacks from Java through the com.unity3d.player.ExBluetoothListener interface and
 * hands each one to C# handlers. Most callbacks log first, then queue their work with
 * GameControl's AddActionToMainThread. The Bluetooth singleton, the panel notifier and byte
 * conversion are used inside the queued action rather than in the Java callback itself. Data
 * arrives as sbyte[] and is converted to byte[] before it reaches Bluetooth.ReceivedData.
 */
using System;
using UnityEngine;


namespace MyopiaControl.Scripts
{
    public class AndroidBluetoothListener : AndroidJavaProxy
    {
        private AndroidJavaObject mAndroidJavaObject;

        /// <summary>
        /// Java calls reach the public methods below by method name, so their names and parameter
        /// types must match the interface named here.
        /// </summary>
        public AndroidBluetoothListener() : base("com.unity3d.player.ExBluetoothListener")
        {

        }

        /// <summary>
        /// Fires for each device found during discovery; Bluetooth.ScanedDevice stores it in the
        /// data manager.
        /// </summary>
        public void OnSearchListener(string name, string mac, int rssi, int status)
        {
            Logger.Log($"OnSearchListener name:{name},mac:{mac},rssi:{rssi},status:{status}");
            VSingleton< GameControl >.Instance.AddActionToMainThread(() =>
            {
                TSingleton< Bluetooth >.Instance.ScanedDevice(name, mac, rssi, status);
            });
        }

        /// <summary>
        /// Signals the end of discovery; Bluetooth.ScanedOver then raises BLUETOOTH_SCANEDOVER.
        /// </summary>
        public void OnSearchListenerOver()
        {
            Logger.Log("OnSearchListenerOver");
            VSingleton< GameControl >.Instance.AddActionToMainThread(() =>
            {
                TSingleton< Bluetooth >.Instance.ScanedOver();
            });
        }

        public void OnError(string content)
        {
            Logger.LogError("OnError content:" + content);
            VSingleton< GameControl >.Instance.AddActionToMainThread(() =>
            {
            });
        }

        public void OnConnectedMeListener(string name, string mac)
        {
            Logger.Log("OnConnectedMeListener name:" + name + ",mac:" + mac);
            VSingleton< GameControl >.Instance.AddActionToMainThread(() =>
            {
                TSingleton< Bluetooth >.Instance.ConnectedMe(name, mac);
            });
        }

        /// <summary>
        /// Removes the device from the connected-device data through Bluetooth.DisconnectedMe.
        /// </summary>
        public void OnDisConeectedMeListener(string mac)
        {
            Logger.Log("OnConeectedOtherListener mac:" + mac);
            VSingleton< GameControl >.Instance.AddActionToMainThread(() =>
            {
                TSingleton< Bluetooth >.Instance.DisconnectedMe(mac);
            });
        }

        public void ReceivedData(string mac, SByte[] buffer)
        {
            VSingleton< GameControl >.Instance.AddActionToMainThread(() =>
            {
                // The conversion happens inside the queued action, so buffer is read when the
                // main-thread queue runs, not when Java calls this method.
                byte[] bytes = AndroidUtils.SByteToByte(buffer);
                TSingleton< Bluetooth >.Instance.ReceivedData(mac, bytes);
            });
        }


        public void SendFileOver(string mac)
        {
            Logger.Log("SendFileOver mac:" + mac);
            VSingleton< GameControl >.Instance.AddActionToMainThread(() =>
            {
                TSingleton< Bluetooth >.Instance.SendFileOver(mac);
            });
        }

        /// <summary>
        /// Progress values pass straight to the data manager through Bluetooth.SendProgress.
        /// </summary>
        public void SendProgress(string mac, long cur, long total)
        {
            Logger.Log($"SendProgress mac:{mac},cur{cur},total:{total}");
            VSingleton< GameControl >.Instance.AddActionToMainThread(() =>
            {
                TSingleton< Bluetooth >.Instance.SendProgress(mac, cur, total);
            });
        }


        /// <summary>
        /// Keyboard visibility is forwarded as panel commands; the height is only logged.
        /// </summary>
        public void KeyBoardShow(int height)
        {
            Logger.Log($"KeyBoardHide height:{height}");
            VSingleton< GameControl >.Instance.AddActionToMainThread(() =>
            {
                PanelEventsCenter.sNotifier.DispatchCmd("SYSTEM_KEYBOARD_SHOW");
            });
        }

        public void KeyBoardHide(int height)
        {
            Logger.Log($"KeyBoardHide height:{height}");
            VSingleton< GameControl >.Instance.AddActionToMainThread(() =>
            {
                PanelEventsCenter.sNotifier.DispatchCmd("SYSTEM_KEYBOARD_HIDE");
            });
        }




        public void UpdateReceiveData(long size)
        {
            Logger.Log($"UpdateReceiveData size:{size}");
            VSingleton< GameControl >.Instance.AddActionToMainThread(() => { });
        }

        public void ReceiveOver()
        {
            Logger.Log("ReceiveOver");
            VSingleton< GameControl >.Instance.AddActionToMainThread(() => { });
        }
    }
}
