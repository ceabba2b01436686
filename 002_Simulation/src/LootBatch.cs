/*
 * Holds a level and a list of stat entries fixed at construction through private setters;
 * GetEntries returns the stored list itself, so changes made through it are seen by every holder.
 */
using System.Collections.Generic;

internal sealed class LootBatch
{
    public LootBatch(int level, List<StatEntry> entries)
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

    public List<StatEntry> GetEntries()
    {
        return this.entries;
    }

    private void SetEntries(List<StatEntry> value)
    {
        this.entries = value;
    }

    int level;

    List<StatEntry> entries;
}
