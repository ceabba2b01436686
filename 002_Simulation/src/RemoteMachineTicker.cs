using UnityEngine;

internal sealed class RemoteMachineTicker : MonoBehaviour
{
    public TimedEffect updater;

    void Update()
    {
        if (updater != null)
            updater.__n5fd42fc411976e47418a4497(Time.deltaTime);
    }
}
