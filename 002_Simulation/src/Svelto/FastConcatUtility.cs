using System.Text;

public static class FastConcatUtility
{
	public static string FastConcat(string str1, string str2)
	{
		lock (_builder)
		{
			_builder.Length = 0;
			_builder.Append(str1);
			_builder.Append(str2);
			return _builder.ToString();
		}
	}

	public static string FastConcat(string str1, string str2, string str3)
	{
		lock (_builder)
		{
			_builder.Length = 0;
			_builder.Append(str1);
			_builder.Append(str2);
			_builder.Append(str3);
			return _builder.ToString();
		}
	}

	static readonly StringBuilder _builder = new StringBuilder(256);
}
