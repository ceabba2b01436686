/// <summary>
/// Mutable reference wrapper around a single string value.
/// </summary>
internal sealed class NamedString
{
    public string Value;

    public NamedString(string value)
    {
        Value = value;
    }
}
