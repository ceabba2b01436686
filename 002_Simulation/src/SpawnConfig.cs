/*
 * Holds a list of spawn identifiers together with scale, offset and bias values. The setters are
 * private, so the values are fixed at construction, either from raw ints or by copying another
 * config.
 */
using System.Collections.Generic;

internal sealed class SpawnConfig
{
    List<IdentifierWrapper> _items;
    float _scale, _offset, _bias;

    public SpawnConfig(int[] items, float scale, float offset, float bias)
    {
        // Each int is wrapped in an IdentifierWrapper; items must not be null.
        var itemList = new List<IdentifierWrapper>(items.Length);
        for (int i = 0; i < items.Length; i++) {
            itemList.Add(new IdentifierWrapper(items[i]));
        }
        SetItems(itemList);
        SetScale(scale);
        SetOffset(offset);
        SetBias(bias);
    }

    public SpawnConfig(SpawnConfig source)
    {
        // The copy gets its own list, so adding or removing items on one config does not change
        // the other.
        SetItems(new List<IdentifierWrapper>(source.GetItems()));
        SetScale(source.GetScale());
        SetOffset(source.GetOffset());
        SetBias(source.GetBias());
    }

    void SetItems(List<IdentifierWrapper> value) { _items = value; }

    /// <summary>
    /// Returns the stored list itself, so callers can change its contents.
    /// </summary>
    public List<IdentifierWrapper> GetItems() { return _items; }

    void SetScale(float value) { _scale = value; }

    public float GetScale() { return _scale; }

    void SetOffset(float value) { _offset = value; }

    public float GetOffset() { return _offset; }

    void SetBias(float value) { _bias = value; }

    public float GetBias() { return _bias; }
}
