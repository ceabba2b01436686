/*
 * Holds one list of integer ids that can be read or replaced; the reference is stored, not copied.
 */
using Svelto.DataStructures;

internal sealed class IdListHolder
{
    private FasterList<int> _ids;

    public IdListHolder(FasterList<int> ids)
    {
        SetIds(ids);
    }

    public FasterList<int> GetIds()
    {
        return _ids;
    }

    public void SetIds(FasterList<int> ids)
    {
        _ids = ids;
    }
}
