using System.Collections.Generic;

internal sealed class LootBatch
{
    public LootBatch(int level, List<jp> entries)
    {
        SetLevel(level);
        SetEntries(entries);
    }

    public int GetLevel()
    {
        return this.level;
    }

    private void SetLevel(int value)
    {
        this.level = value;
    }

    public List<jp> GetEntries()
    {
        return this.entries;
    }

    private void SetEntries(List<jp> value)
    {
        this.entries = value;
    }

    int level;

    List<jp> entries;
}
