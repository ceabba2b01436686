using UnityEngine;

internal sealed class RemoteMachineTicker : MonoBehaviour
{
    public TimedEffect updater;

    void Update()
    {
        if (updater != null)
            updater.Tick(Time.deltaTime);
    }
}
