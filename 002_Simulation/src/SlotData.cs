/// <summary>
/// A plain record of one slot's id, name, level, icon state, unlock flag and equip flag; the
/// constructor takes isUnlocked before icon.
/// </summary>
internal sealed class SlotData
{
    public int id;
    public string name;
    public int level;
    public MachineState icon;
    public bool isUnlocked;
    public bool isEquipped;

    public SlotData(int id, string name, int level, bool isUnlocked, MachineState icon, bool isEquipped)
    {
        this.id = id;
        this.name = name;
        this.level = level;
        this.isUnlocked = isUnlocked;
        this.icon = icon;
        this.isEquipped = isEquipped;
    }
}
