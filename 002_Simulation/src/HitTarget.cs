internal struct HitTarget
{
    public int targetId;
    public int targetID;
    public int shooterId;
    public int damage;
    public int amount;
    public bool isLethal;
    public Int3 cellIndex;
    public Byte3 gridLocation;
    public Byte3 gridPosition;
    public Byte3 gunBarrelConvertedOffset;

    public int axis;
    public Byte3 cell;
    public bool flipped;

    public Byte3 position;
    public int rotation;
    public bool isFlipped;
    public int materialId;

    public int slotIndex;
    public CubeTypeID blockType;
    public int remainingCount;
    public bool isFull;

    public int vko;
}
