/// <summary>
/// Mutable pair of strings; the constructor puts the key in first and the value in second.
/// </summary>
internal sealed class NameValuePair
{
    public string first;
    public string second;

    public NameValuePair(string key, string value)
    {
        first = key;
        second = value;
    }
}
