using System;
using System.Runtime.CompilerServices;

internal class CubeEditService
{
    private Action<int, int> onActionApplied = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddActionAppliedListener(Action<int, int> listener)
    {
        onActionApplied += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveActionAppliedListener(Action<int, int> listener)
    {
        onActionApplied -= listener;
    }

    public void ApplyAction(int target, int action)
    {
        onActionApplied(target, action);
    }
}
