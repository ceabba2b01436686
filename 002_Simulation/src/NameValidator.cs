internal static class NameValidator
{
	public static bool IsNullOrWhiteSpace(string value)
	{
		return value == null || value.Trim().Length == 0;
	}

	public static bool pjn(string value)
	{
		return IsNullOrWhiteSpace(value);
	}
}
