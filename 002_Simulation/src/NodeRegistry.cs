using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class NodeRegistry : INodeRegistry
{
    private readonly Dictionary<int, ColorRgba> _colors = new Dictionary<int, ColorRgba>();

    private readonly List<gm> _items = new List<gm>();

    float INodeRegistry.GetAlpha(int index)
    {
        return Find(index).Alpha;
    }

    float INodeRegistry.GetMaxColorChannel(int index)
    {
        ColorRgba color = Find(index);
        return Mathf.Max(color.Red, Mathf.Max(color.Green, color.Blue));
    }

    void INodeRegistry.Dispatch(int index, ColorRgba color)
    {
        _colors[index] = color;
    }

    void INodeRegistry.AddItem(gm item)
    {
        _items.Add(item);
    }

    void INodeRegistry.ApplyColors(FasterList<Block> list, int listCount)
    {
        for (int i = 0; i < listCount; i++)
        {
            Block block = list[i];
            ColorRgba color;
            if (_colors.TryGetValue(block.colourIndex, out color))
                block.color = new Color(color.Red, color.Green, color.Blue, color.Alpha);
        }
    }

    public ColorRgba Find(int index)
    {
        ColorRgba color;
        if (_colors.TryGetValue(index, out color) == false)
            color.ResetToOne();
        return color;
    }
}
