using UnityEngine;

internal sealed class ChatColours : ScriptableObject
{
	internal enum AnsiColour
	{
		Reset,
		Red
	}

	internal enum ColourType
	{
		None,
		Private,
		Public,
		Battle,
		BattleTeam,
		Platoon,
		Custom,
		Clan
	}

	internal static class dyx
	{
		public const ChatColourKey bbsg = ChatColourKey.Private;
	}

	public Color[] colours = new Color[]
	{
		new Color(1f, 1f, 1f),
		new Color(1f, 0f, 1f),
		new Color(1f, 1f, 1f),
		new Color(1f, 0.92f, 0.016f),
		new Color(0f, 1f, 1f),
		new Color(0f, 1f, 0f),
		new Color(1f, 1f, 1f),
		new Color(0f, 0f, 1f)
	};

	private static ChatColours _current;

	public void Initialise()
	{
		_current = this;
	}

	public static Color GetColour(ChatColourKey key)
	{
		if (_current == null || (int)key >= _current.colours.Length)
		{
			return new Color(1f, 1f, 1f);
		}
		return _current.colours[(int)key];
	}

	public static string GetColourTag(ChatColourKey key)
	{
		return anss(GetColour(key));
	}

	public static string GetExpandedColourTag(ColourType type)
	{
		return GetColourTag((ChatColourKey)type);
	}

	public static string GetEndColourTag(ColourType type)
	{
		return "[-]";
	}

	public static string GetAnsiCode(AnsiColour colour)
	{
		return colour == AnsiColour.Red ? "\u001b[31m" : "\u001b[0m";
	}

	public static string anss(Color colour)
	{
		return string.Format("[{0:x2}{1:x2}{2:x2}]", (int)(Mathf.Clamp01(colour.r) * 255f), (int)(Mathf.Clamp01(colour.g) * 255f), (int)(Mathf.Clamp01(colour.b) * 255f));
	}

}
