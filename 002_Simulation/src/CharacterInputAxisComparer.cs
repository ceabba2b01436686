/*
 * Compares CharacterInputAxis values with == and hashes each one by its value cast to int.
 */
using System.Collections.Generic;

internal struct CharacterInputAxisComparer : IEqualityComparer<CharacterInputAxis>
{
    public bool Equals(CharacterInputAxis first, CharacterInputAxis second)
    {
        return first == second;
    }

    public int GetHashCode(CharacterInputAxis axis)
    {
        return (int)axis;
    }
}
