/// <summary>
/// Pair of two characters that counts as equal only when both characters match; HasSameFirst
/// compares just the first character and returns false for null.
/// </summary>
internal sealed class CharPair
{
    public char FirstChar;
    public char SecondChar;

    public CharPair(char firstChar, char secondChar)
    {
        FirstChar = firstChar;
        SecondChar = secondChar;
    }

    public override int GetHashCode()
    {
        // The hash depends on FirstChar alone, so equal pairs hash alike, and pairs that differ
        // only in SecondChar share a bucket.
        return FirstChar;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        CharPair other = obj as CharPair;
        if (other == null)
            return false;

        if (other.FirstChar != FirstChar || other.SecondChar != SecondChar)
            return false;

        return true;
    }

    public bool HasSameFirst(CharPair other)
    {
        if (other == null)
            return false;

        return FirstChar.Equals(other.FirstChar);
    }
}
