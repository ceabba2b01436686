/*
 * Holds the latest 20 printed messages in one static list, exposed read-only.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

public static class EdsConsole
{
	private static List<string> _messages = new List<string>();

	public static ReadOnlyCollection<string> GetData() {
		return _messages.AsReadOnly();
	}

	public static void Print(string message) {
		_messages.Add(message);
		// At 21 entries, RemoveRange(0, 1) drops the oldest.
		if (_messages.Count > 20)
		{
			_messages.RemoveRange(0, _messages.Count - 20);
		}
	}
}
