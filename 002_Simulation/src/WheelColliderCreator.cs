using Simulation;
using UnityEngine;

internal sealed class WheelColliderCreator : MonoBehaviour, VehicleWheelInfo
{
    public Transform wheelObj;
    public WheelCollider[] wheelColliders;

    public bool isOwnedByAi;

    private WheelColliderData[] _wheelData;

    public Simulation.WheelColliderData[] wheelData
    {
        get
        {
            if (_wheelData == null)
            {
                CreateWheelData();
            }
            return _wheelData;
        }
    }

    bool VehicleWheelInfo.IsOwnedByAi()
    {
        return isOwnedByAi;
    }

    private void Start()
    {
        WheelColliderData[] data = wheelData;
        if (data.Length == 0)
        {
            return;
        }
        IWheelColliderListener[] listeners = GetComponentsInChildren<IWheelColliderListener>(true);
        for (int i = 0; i < listeners.Length; i++)
        {
            listeners[i].SetWheelColliderInfo(data[0]);
            listeners[i].WheelColliderActivated();
        }
    }

    private void CreateWheelData()
    {
        WheelCollider[] colliders = wheelColliders;
        if (colliders == null || colliders.Length == 0)
        {
            colliders = GetComponentsInChildren<WheelCollider>(true);
        }
        Transform visual = wheelObj != null ? wheelObj : transform;
        _wheelData = new WheelColliderData[colliders.Length];
        for (int i = 0; i < colliders.Length; i++)
        {
            WheelCollider collider = colliders[i];
            WheelColliderData data = new WheelColliderData();
            data.wheelObj = visual;
            data.wheelCollider = collider;
            data.wheelColliderTransform = collider.transform;
            data.radius = collider.radius;
            data.suspensionDistance = collider.suspensionDistance;
            _wheelData[i] = data;
        }
    }
}
