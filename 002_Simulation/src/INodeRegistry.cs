using Svelto.DataStructures;

internal interface INodeRegistry
{
    float __n67c7a00bff8f1a34903e8498(int index);

    float GetMaxColorChannel(int index);

    void Dispatch(int index, ColorRgba color);

    void AddItem(gm item);

    void ApplyColors(FasterList<Block> list, int listCount);

    ColorRgba Find(int index);
}
