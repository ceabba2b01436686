using UnityEngine;

internal struct CubeTypeMessage
{
    public int nodeId;
    public Vector3 normal;
    public Vector3 position;
    public ItemCategory itemType;
    public ItemSize itemSize;

    public CubeTypeMessage(int nodeId, Vector3 normal, Vector3 position)
    {
        this.nodeId = nodeId;
        this.normal = normal;
        this.position = position;
        itemType = default(ItemCategory);
        itemSize = default(ItemSize);
    }
}
