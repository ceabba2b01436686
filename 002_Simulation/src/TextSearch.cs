/// <summary>
/// Which field a text search looks at, and how the text has to match.
/// </summary>
public enum TextSearchField
{
	ALL,
	PLAYER,
	NAME
}

public enum TextSearchMode
{
	CONTAINS,
	STARTS_WITH,
	ENDS_WITH,
	EXACT
}
