using System;
using System.Collections.Generic;
using System.Globalization;
using Svelto.IoC;

internal sealed class IProgressStore
{
    [Inject]
    internal CameraRig Inventory { private get; set; }

    public void ApplyProgress(Dictionary<string, object> progress, Action onApplied)
    {
        foreach (KeyValuePair<string, object> entry in progress)
            Inventory.AddOwned(new CubeTypeID(uint.Parse(entry.Key, NumberStyles.AllowHexSpecifier)), Convert.ToUInt32(entry.Value));
        onApplied();
    }
}
