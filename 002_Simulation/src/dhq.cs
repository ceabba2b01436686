internal class dhq
{
	private readonly string _text;

	public dhq(string text)
	{
		_text = text;
	}

	public string GetAuthor()
	{
		return _text;
	}
}
