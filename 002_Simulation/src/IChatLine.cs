/// <summary>
/// Returns the ChatColourKey tied to a chat line.
/// </summary>
internal interface IChatLine
{
    ChatColourKey GetResultSource();
}
