// Stand-in for the Bugly crash-report plug-in (BuglyAgent): nothing is reported anywhere; each
// call is only logged through Debug.Log.
using UnityEngine;

public enum LogSeverity
{
    LogError,
}

public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable)
    {
        Debug.Log("[Bugly stand-in] ConfigDebugMode " + enable);
    }

    public static void ConfigAutoReportLogLevel(LogSeverity level)
    {
        Debug.Log("[Bugly stand-in] ConfigAutoReportLogLevel " + level);
    }

    public static void EnableExceptionHandler()
    {
        Debug.Log("[Bugly stand-in] EnableExceptionHandler");
    }

    public static void SetUserId(string userId)
    {
        Debug.Log("[Bugly stand-in] SetUserId " + userId);
    }
}
