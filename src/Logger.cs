/*
 * Thin static wrappers over UnityEngine.Debug for errors, warnings and plain logs. The params
 * overloads run string.Format before they delegate, and the coloured variants wrap the text in
 * rich-text color tags so the Unity console shows it tinted.
 */
using System;
using UnityEngine;

namespace MyopiaControl.Scripts
{
	/// <summary>
	/// debug
	/// </summary>
	public class Logger
	{
		#region error
		public static void LogError(string info, params object[] args)
		{
			// info is treated as a format string here, so any literal braces in it must be
			// doubled.
			info = string.Format(info, args);
			LogError(info);
		}

		public static void LogError(string info)
		{
			Debug.LogError(info);
		}

		public static void LogError(object info)
		{
			Debug.LogError(info);
		}

		public static void LogException(Exception e)
		{
			// Exception.ToString includes the message and the stack trace, and both are logged at
			// error level.
			Debug.LogError(e.ToString());
		}
		#endregion

		#region warning
		public static void LogWarning(string info, params object[] args)
		{
			info = string.Format(info, args);
			LogWarning(info);
		}

		public static void LogWarning(string info)
		{
			Debug.LogWarning(info);
		}
		#endregion

		#region log
		public static void Log(string info)
		{
			Debug.Log(info);
		}

		public static void Log(object info)
		{
			Debug.Log(info);
		}

		public static void Log_Red(string info, params object[] args)
		{
			info = string.Format(info, args);
			Log_Red(info);
		}

		public static void Log_Red(string info)
		{
			Log(string.Format("<color=red>{0}</color>", info));
		}

		public static void Log_Yellow(string info)
		{
			Log(string.Format("<color=yellow>{0}</color>", info));
		}

		public static void Log_Green(string info)
		{
			Log(string.Format("<color=green>{0}</color>", info));
		}

		public static void Log_Blue(string info)
		{
			Log(string.Format("<color=#3EB4F2>{0}</color>", info));
		}
		#endregion
	}
}
