using Svelto.DataStructures;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public static class StringUtil
{
    static byte[] _DESCryptoKey = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };
    static byte[] _DESCryptoInitialVector = { 1, 2, 3, 4, 5, 6, 7, 8 };

    private static string newlineSubstituted = ObfuscatedStrings.GetString(1517089489);

    public static string Encrypt(this string value)
    {
        if (value == null || value == string.Empty)
            return value;

        SymmetricAlgorithm crypt = DES.Create();
        ICryptoTransform aesEncrypt = crypt.CreateEncryptor(_DESCryptoKey, _DESCryptoInitialVector);
        byte[] buffer = Encoding.Unicode.GetBytes(value);

        byte[] bResult = aesEncrypt.TransformFinalBlock(buffer, 0, buffer.Length);
        return System.Convert.ToBase64String(bResult);
    }

    public static string Decrypt(this string value)
    {
        if (value == null || value == string.Empty)
            return value;

        SymmetricAlgorithm crypt = DES.Create();
        ICryptoTransform aesDecrypt = crypt.CreateDecryptor(_DESCryptoKey, _DESCryptoInitialVector);
        byte[] buffer = System.Convert.FromBase64String(value); //value is your serialisation
        byte[] bResult = aesDecrypt.TransformFinalBlock(buffer, 0, buffer.Length);

        return Encoding.Unicode.GetString(bResult);
    }

    public static string CalculateMD5Hash(this string input)
    {
        // step 1, calculate MD5 hash from input
        MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);

        // step 2, convert byte array to hex string
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            sb.Append(hash[i].ToString(ObfuscatedStrings.GetString(1517152929)));
        }
        return sb.ToString();
    }

    public static string CalculateSHA256Hash(this string input)
    {
        // step 1, calculate SHA256 hash from input
        SHA256 sha256 = System.Security.Cryptography.SHA256.Create();
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
        byte[] hash = sha256.ComputeHash(inputBytes);

        // step 2, convert byte array to hex string
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            sb.Append(hash[i].ToString(ObfuscatedStrings.GetString(1517152929)));
        }
        return sb.ToString();
    }

    public static bool ContainsAny(this string stringToSearch, params string[] args)
    {
        foreach (var str in args)
        {
            if (stringToSearch.Contains(str))
                return true;
        }
        return false;
    }

    public static string EnumListToString<T>(string prefix, FasterList<T> list)
    {
        var listsBuilder = new StringBuilder();

        for (int i = 0; i < list.Count; i++)
            if (i == list.Count - 1)
                listsBuilder.AppendFormat(ObfuscatedStrings.GetString(1517082234), list[i].ToString());
            else
                listsBuilder.AppendFormat(ObfuscatedStrings.GetString(1517085677), list[i].ToString(), prefix);

        return listsBuilder.ToString();
    }

    public static string Wrap(this string paragraph, int tabSize, int wrapWidth)
    {
        int i;
        var builder = new StringBuilder();
        if (tabSize < 1)
            return paragraph;
        // Parse each hard return seperated block individually
        for (i = 0; i < paragraph.Length;)
        {
            var next = paragraph.IndexOf(newlineSubstituted, i, System.StringComparison.Ordinal);
            int eol;                                // End-of-line

            if (next == -1)
                // We found no more newline chars
                eol = next = paragraph.Length;
            else
                eol = next + newlineSubstituted.Length;

            // New lines only added between blocks
            if (next > i)
            {
                // Now, split this block so it does not exceed the maxWidth
                do
                {
                    int width = next - i;
                    if (width > tabSize)
                        // Reduce the width so it fits within the maximum width
                        width = BreakLine(paragraph, i, tabSize);

                    builder.Append(paragraph, i, width);
                    builder.Append(newlineSubstituted);
                    i += width;
                    // Trim the leading spaces from the next block
                    while (i < next && char.IsWhiteSpace(paragraph [i]))
                        i++;
                } while (next > i);
            } else
                builder.Append(newlineSubstituted);

            i = eol;
        }
        // Optional code to limit the length of the entire paragraph
        if (builder.Length > wrapWidth)
            builder.Remove(wrapWidth, builder.Length - wrapWidth).Append(ObfuscatedStrings.GetString(1517053400));
        
        return builder.ToString();
    }

    public static int BreakLine(string text, int start, int max)
    {
        // We want to find a place to break the line
        var i = max - 1;
        // Search backwards for a whitespace char to break at
        while (i >= 0 && !char.IsWhiteSpace(text [start + i]))
            i--;

        if (i < 0)
            return max;
        // Trim extra whitespace between this block and the next
        while (i >= 0 && char.IsWhiteSpace(text [start + i]))
            i--;

        return i + 1;
    }
}
