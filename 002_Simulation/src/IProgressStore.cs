using System;
using System.Collections.Generic;

internal sealed class IProgressStore
{
    readonly Dictionary<string, object> _progress = new Dictionary<string, object>();

    public void ApplyProgress(Dictionary<string, object> progress, Action onApplied)
    {
        if (progress != null)
        {
            foreach (KeyValuePair<string, object> entry in progress)
                _progress[entry.Key] = entry.Value;
        }

        onApplied();
    }
}
