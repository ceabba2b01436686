/*
 * Decodes Ascii85 text into bytes. Each run of five characters from '!' to 'u' is read as base-85
 * digits, most significant first, into one 32-bit value, which WriteValue emits as big-endian
 * bytes. A 'z' at a group boundary yields four zero bytes. A trailing partial group is padded and
 * written short. Out-of-range characters, a lone leftover character, and any group worth more than
 * 32 bits all throw.
 */
using System;
using System.IO;

internal static class Ascii85Decoder
{
    /// <summary>
    /// Place values 85^4 down to 85^0, indexed by a character's position within its five-character
    /// group.
    /// </summary>
    private static readonly uint[] Pow32 = new uint[]
    {
        52200625u, 
        614125u, 
        7225u, 
        85u, 
        1u
    };

    public static byte[] Decode(string text)
    {
        if (text == null)
            throw new Exception();
        byte[] result;

        // The initial capacity is only a size hint; four output bytes come from every five input
        // characters.
        using (MemoryStream memoryStream = new MemoryStream(text.Length * 4 / 5))
        {
            int num = 0;
            uint num2 = 0u;
            foreach (char c in text)
            {
                // 'z' is only special at a group boundary (num == 0); inside a group it fails the
                // range check below.
                if (c == 'z' && num == 0)
                {
                    Ascii85Decoder.WriteValue(memoryStream, num2, 0);
                }
                else
                {
                    if (c < '!' || 'u' < c)
                        throw new Exception();
                    checked
                    {
                        // In checked arithmetic a group above uint.MaxValue throws
                        // OverflowException instead of wrapping.
                        num2 += (uint)((long)Ascii85Decoder.Pow32[num] * (c - '!'));
                        num++;
                    }
                    if (num != 5)
                        continue;
                    Ascii85Decoder.WriteValue(memoryStream, num2, 0);
                    num = 0;
                    num2 = 0u;
                }
            }
            // A single leftover character cannot carry a whole byte, so it is rejected.
            if (num == 1)
                throw new Exception();
            if (1 < num)
            {
                // Missing digits count as 'u' (84). For example, three leftover characters add
                // 84*85 + 84, and 5-3 = 2 bytes are dropped, so two bytes are written.
                for (int j = num; j < 5; j++)
                {
                    checked { num2 += 84u * Ascii85Decoder.Pow32[j]; }
                }

                Ascii85Decoder.WriteValue(memoryStream, num2, 5 - num);
            }
            result = memoryStream.ToArray();
        }
        
        return result;
    }

    /// <summary>
    /// count is how many low-order bytes to leave out: 0 writes all four, and 3 writes only the top
    /// byte.
    /// </summary>
    private static void WriteValue(Stream output, uint x, int count)
    {
        output.WriteByte((byte)(x >> 24));
        if (count == 3)
            return;
        output.WriteByte((byte)(x >> 16 & byte.MaxValue));
        if (count == 2)
            return;
        output.WriteByte((byte)(x >> 8 & byte.MaxValue));
        if (count == 1)
            return;
        output.WriteByte((byte)(x & byte.MaxValue));
    }
}
