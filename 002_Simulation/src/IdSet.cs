/*
 * Integer id set; duplicates are ignored and lookups use hashing.
 */
using System.Collections.Generic;

internal sealed class IdSet
{
    private HashSet<int> _hashed = new HashSet<int>();

    public void AddId(int id)
    {
        _hashed.Add(id);
    }

    public bool ContainsId(int id)
    {
        return _hashed.Contains(id);
    }
}
