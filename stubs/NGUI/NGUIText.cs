// Stand-in for NGUI's NGUIText.
using System.Text.RegularExpressions;

public static class NGUIText
{
    private static readonly Regex s_symbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?c|/url|url=[^\]]*)\]", RegexOptions.Compiled);

    public static string StripSymbols(string text)
    {
        if (text == null)
        {
            return null;
        }
        return s_symbols.Replace(text, string.Empty);
    }
}
