using System;
using System.Collections.Generic;
using UnityEngine;

internal static class ErrorReporter
{
	public static void Report(string title, string description, string stackTrace, Dictionary<string, string> fields)
	{
		Debug.LogError(Format(title, description, stackTrace, fields));
	}

	public static void LogWarning(string title, string description, string stackTrace, Dictionary<string, string> fields)
	{
		Debug.LogWarning(Format(title, description, stackTrace, fields));
	}

	public static void ShowError(string title, string description, string stackTrace, Dictionary<string, string> fields)
	{
		Report(title, description, stackTrace, fields);
		ErrorReporter2.ShowError(new ErrorDialogData(title, description), null, true);
	}

	public static void aiwo(Exception exception)
	{
		if (exception != null)
		{
			Report(exception.GetType().Name, exception.Message, exception.StackTrace, null);
		}
	}

	private static string Format(string title, string description, string stackTrace, Dictionary<string, string> fields)
	{
		string text = title + ": " + description;
		if (stackTrace != null)
		{
			text = text + Environment.NewLine + stackTrace;
		}
		if (fields != null)
		{
			foreach (KeyValuePair<string, string> field in fields)
			{
				text = text + Environment.NewLine + field.Key + ": " + field.Value;
			}
		}
		return text;
	}
}
