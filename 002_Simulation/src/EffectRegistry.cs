using System.Collections.Generic;

internal sealed class EffectRegistry
{
    public void RegisterTickable(int id, TimedEffect tickable)
    {
        _tickables[id] = tickable;
    }

    public bool Contains(int id)
    {
        return _tickables.ContainsKey(id);
    }

    public TimedEffect Get(int id)
    {
        return _tickables[id];
    }

    readonly Dictionary<int, TimedEffect> _tickables = new Dictionary<int, TimedEffect>();
}
