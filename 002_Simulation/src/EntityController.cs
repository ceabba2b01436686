using System;
using System.Runtime.CompilerServices;

internal class EntityController : CubeEditService
{
    private Action<int, uint> onIntUIntEvent = delegate { };

    private Action<int> onEntityReleased = delegate { };

    private Action<int> onEntityRotated = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddIntUIntEventListener(Action<int, uint> listener)
    {
        onIntUIntEvent += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveIntUIntEventListener(Action<int, uint> listener)
    {
        onIntUIntEvent -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddEntityReleasedListener(Action<int> listener)
    {
        onEntityReleased += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveEntityReleasedListener(Action<int> listener)
    {
        onEntityReleased -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddEntityRotatedListener(Action<int> listener)
    {
        onEntityRotated += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveEntityRotatedListener(Action<int> listener)
    {
        onEntityRotated -= listener;
    }

    public void RaiseIntUIntEvent(int id, uint value)
    {
        onIntUIntEvent(id, value);
    }

    public void RaiseEntityReleased(int id)
    {
        onEntityReleased(id);
    }

    public void RaiseEntityRotated(int id)
    {
        onEntityRotated(id);
    }
}
