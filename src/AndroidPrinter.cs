/*
 * Forwards printer operations to Java methods on the Unity player's current activity, in the same
 * way as AndroidBluetooth. The activity is looked up lazily and cached, Init registers an
 * AndroidPrinterListener, and each call returns the Java method's boolean.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class AndroidPrinter
    {
        /// <summary>
        /// This cache is separate from AndroidBluetooth's, but it is filled from the same
        /// currentActivity static.
        /// </summary>
        private AndroidJavaObject mBluetoothAndroidJavaObject;

        public AndroidJavaObject BluetoothAndroidJavaObject
        {
            get
            {
                if (mBluetoothAndroidJavaObject == null)
                {
                    mBluetoothAndroidJavaObject = (new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                        .GetStatic<AndroidJavaObject>("currentActivity");
                }

                return mBluetoothAndroidJavaObject;
            }
        }

        private AndroidPrinterListener mAndroidPrinterListener;

        public bool Init()
        {
            Logger.Log("AndroidPrinter Init");
            mAndroidPrinterListener = new AndroidPrinterListener();
            // Must run before connection results can reach Printer through the listener.
            return BluetoothAndroidJavaObject.Call<bool>("SetPrinterListener", mAndroidPrinterListener);
        }

        public bool HadPrinterConnected()
        {
            return BluetoothAndroidJavaObject.Call<bool>("HadPrinterConnected");
        }

        public bool ConnectPrinter(string mac)
        {
            return BluetoothAndroidJavaObject.Call<bool>("ConnectPrinter", mac);
        }
        public bool DisconnectedPrinter()
        {
            return BluetoothAndroidJavaObject.Call<bool>("DisconnectedPrinter");
        }

        public bool PrinterContent(int printType, string jsonStr)
        {
            // printType and jsonStr pass through unchanged to Java's PrinterContent.
            return BluetoothAndroidJavaObject.Call<bool>("PrinterContent", printType, jsonStr);
        }
    }
}
