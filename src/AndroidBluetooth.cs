/*
 * Wraps the Unity player's current Android activity and forwards Bluetooth operations to Java
 * methods on it by name, returning each call's boolean result. Init must run first so that the
 * activity has an AndroidBluetoothListener to report scan, connection and data events back into
 * C#. The activity object is looked up once and cached, and every other method reuses it.
 */
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class AndroidBluetooth
    {

        /// <summary>
        /// Cached currentActivity; it stays null until the property below is first read.
        /// </summary>
        private AndroidJavaObject mBluetoothAndroidJavaObject;

        public AndroidJavaObject BluetoothAndroidJavaObject
        {
            get
            {
                // Lazy lookup: the UnityPlayer class is queried only on first access, and after
                // that the same activity object is returned.
                if (mBluetoothAndroidJavaObject == null)
                {

                    mBluetoothAndroidJavaObject = (new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                        .GetStatic<AndroidJavaObject>("currentActivity");
                }
                return mBluetoothAndroidJavaObject;
            }
        }
        /// <summary>
        /// Held in a field so the proxy passed to Java keeps a managed reference for as long as
        /// this wrapper lives.
        /// </summary>
        private AndroidBluetoothListener mAndroidBluetoothListener;

        public bool Init()
        {
            Logger.Log("AndroidBluetooth Init");
            mAndroidBluetoothListener = new AndroidBluetoothListener();

            // The Java side must declare SetBluetoothListener with a boolean result, which
            // Call<bool> maps to a C# bool.
            return BluetoothAndroidJavaObject.Call<bool>("SetBluetoothListener", mAndroidBluetoothListener);

        }

        public bool CheckBlueToothEnable()
        {
            Logger.Log("CheckBlueToothEnable");
            bool rs = BluetoothAndroidJavaObject.Call<bool>("CheckBlueToothEnable");
            Logger.Log($"CheckBlueToothEnable enableBluetooth:{rs}");
            return rs;
        }

        public bool OpenBluetooth()
        {
            Logger.Log("OpenBluetooth");
            bool rs = BluetoothAndroidJavaObject.Call<bool>("OpenBluetooth");
            Logger.Log($"OpenBluetooth openBluetooth:{rs}");
            return rs;
        }

        public bool CloseBluetooth()
        {
            Logger.Log("CloseBluetooth");
            bool rs = BluetoothAndroidJavaObject.Call<bool>("CloseBluetooth");
            Logger.Log("CloseBluetooth");
            return rs;
        }

        public bool DisposeAndroidNative()
        {
            return BluetoothAndroidJavaObject.Call<bool>("DisposeAndroidNative");
        }



        public bool StartDiscovery()
        {
            return BluetoothAndroidJavaObject.Call<bool>("StartDiscovery");
        }

        public bool StopDiscovery()
        {
            return BluetoothAndroidJavaObject.Call<bool>("StopDiscovery");
        }

        public bool SendFileByMacToDevice(string mac, string filePath)
        {
            return BluetoothAndroidJavaObject.Call<bool>("SendFileByMacToDevice", mac, filePath);
        }

        public bool ReadFile(string mac, string path, string filename, int size)
        {
            return BluetoothAndroidJavaObject.Call<bool>("ReadFile", mac, path, filename, size);
        }

        public bool IsConnected(string mac)
        {
            return BluetoothAndroidJavaObject.Call<bool>("IsConnected", mac);
        }

        public bool Pairing(string mac)
        {
            return BluetoothAndroidJavaObject.Call<bool>("Pairing", mac);
        }

        public bool SendBluetoothData(string mac, byte[] data)
        {
            // Java bytes are signed, so the payload is converted to sbyte first; a byte of 200
            // goes over as -56.
            return BluetoothAndroidJavaObject.Call<bool>("SendBluetoothData", mac, AndroidUtils.ByteToSByte(data));
        }

        public bool Disconnect(string mac)
        {
            // The C# name Disconnect maps to the Java method StopByMac.
            return BluetoothAndroidJavaObject.Call<bool>("StopByMac", mac);
        }



        public bool SetDiscoverableTimeout()
        {
            return BluetoothAndroidJavaObject.Call<bool>("SetDiscoverableTimeout");
        }

        public bool CheckDiscoverable()
        {
            return BluetoothAndroidJavaObject.Call<bool>("CheckDiscoverable");
        }
    }
}
