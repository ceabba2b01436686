/*
 * Adds each frame's Time.deltaTime to the injected time source, so its time advances with frame
 * time.
 */
using UnityEngine;

internal sealed class ServerTimeClientTicker: MonoBehaviour
{
    void Update()
    {
        var srvTime = serverTime;
        srvTime.SetTime(srvTime.GetTime() + Time.deltaTime);
    }
    
    [Svelto.IoC.Inject]
    public ITimeSource serverTime { private get; set; }
}
