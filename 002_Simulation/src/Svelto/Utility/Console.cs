using System;
using UnityEngine;

namespace Utility
{
	public static class Console
	{
		public static void Log(string txt)
		{
			Debug.Log(txt);
		}

		public static void Log(string txt, string stack, System.Collections.Generic.Dictionary<string, string> extraData)
		{
			if (stack != null)
				txt = txt + Environment.NewLine + stack;
			if (extraData != null)
			{
				foreach (System.Collections.Generic.KeyValuePair<string, string> entry in extraData)
					txt = txt + Environment.NewLine + entry.Key + ": " + entry.Value;
			}
			Debug.Log(txt);
		}

		public static void LogWarning(string txt)
		{
			Debug.LogWarning(txt);
		}

		public static void LogError(string txt, bool showLogStack)
		{
			if (showLogStack)
				Debug.LogError(txt + Environment.NewLine + Environment.StackTrace);
			else
				Debug.LogError(txt);
		}

		public static void LogException(Exception e)
		{
			Debug.LogException(e);
		}

		public static bool InDevelopmentMode()
		{
			return Debug.isDebugBuild;
		}
	}
}
