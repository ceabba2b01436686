using UnityEngine;

internal sealed class CubeAltimeter : MonoBehaviour
{
    AltimeterTracker _altimeterManager;

    public void SetAltimeterManager(AltimeterTracker altimeterManager)
    {
        _altimeterManager = altimeterManager;
    }
}
