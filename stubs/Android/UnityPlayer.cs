// Stand-in for the Java side of the app: com.unity3d.player.UnityPlayer, whose currentActivity is
// the activity the app reaches through AndroidJavaClass/AndroidJavaObject.
using UnityEngine;

namespace Android
{
    [JavaClass("com.unity3d.player.UnityPlayer")]
    public static class UnityPlayer
    {
        public static readonly Activity currentActivity = new Activity();
    }

    /// <summary>The app's Android activity: its Bluetooth and printer calls (partial, one file each).</summary>
    public partial class Activity
    {
    }
}
