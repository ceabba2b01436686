using Svelto.DataStructures;

internal interface INodeRegistry
{
    float GetAlpha(int index);

    float GetMaxColorChannel(int index);

    void Dispatch(int index, ColorRgba color);

    void AddItem(gm item);

    void ApplyColors(FasterList<Block> list, int listCount);

    ColorRgba Find(int index);
}
