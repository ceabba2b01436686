using System.Collections.Generic;
using UnityEngine;

internal sealed class ItemSlot
{
    public GameObject GetPreview(int index)
    {
        if (index < 0 || index >= _previews.Count)
        {
            return null;
        }
        return _previews[index];
    }

    public void SetPreview(int index, GameObject preview)
    {
        while (_previews.Count <= index)
        {
            _previews.Add(null);
        }
        _previews[index] = preview;
    }

    public void ResetPreviews()
    {
        _previews.Clear();
    }

    private readonly List<GameObject> _previews = new List<GameObject>();
}
