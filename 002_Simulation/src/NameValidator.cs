internal static class NameValidator
{
	public static bool IsNullOrWhiteSpace(string value)
	{
		return value == null || value.Trim().Length == 0;
	}
}
