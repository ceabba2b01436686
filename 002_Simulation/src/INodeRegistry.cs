using Svelto.DataStructures;

internal interface INodeRegistry
{
    float __n67c7a00bff8f1a34903e8498(int index);

    float __n0b3b0a847c2ae8479452a2a1(int index);

    void Dispatch(int index, ColorRgba color);

    void __nf7d280dfc98c91c75319a6bb(gm item);

    void __n5d7e634d7e48ea6838294f34(FasterList<Block> list, int listCount);

    ColorRgba Find(int index);
}
