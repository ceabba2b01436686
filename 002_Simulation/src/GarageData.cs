/*
 * Pushes the garage camera position and look-at target, which can be edited in the inspector, into
 * the injected ProfileStore as soon as injection completes.
 */
using Svelto.IoC;
using UnityEngine;

internal sealed class GarageData:MonoBehaviour, IInjectionListener
{
    [Inject]
    internal ProfileStore garage { private get; set; }

    public Vector3 garageCameraPosition = new Vector3(-0.75f, 4, 7);
    public Vector3 garageCameraTarget = new Vector3(3, 0.2f, 3);

    void IInjectionListener.OnDependenciesInjected()
    {
        garage.SetGarageCameraPosition(garageCameraPosition);
        garage.SetGarageCameraTarget(garageCameraTarget);
    }
}
