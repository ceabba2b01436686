/*
 * Attaches wheel physics to vehicles. As player nodes are added, their wheel data is grouped under
 * the root object of the first wheel collider, with one WheelPhysicsController per root, built
 * around the parent rigidbody. Each physics tick passes the time to every controller. A node is
 * accepted only if its root's player target passes IsMe or the vehicle is AI-owned, and a root's
 * controller is dropped when yuv on it returns 0 during removal.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class VehiclePhysicsEngine : SingleNodeEngine<PlayerNode>, IPhysicallyTickable, ITickableBase
{
    TargetRegistry _targetLookup;
    TargetLinkIndex _targetPicker;
    TargetingService _targetFilter;

    /// <summary>
    /// Keyed by the vehicle's root object, so several nodes of one vehicle share a controller.
    /// </summary>
    Dictionary<GameObject, WheelPhysicsController> _wheelControllers = new Dictionary<GameObject, WheelPhysicsController>();

    void IPhysicallyTickable.PhysicsTick(float time)
    {
        Dictionary<GameObject, WheelPhysicsController>.Enumerator enumerator = _wheelControllers.GetEnumerator();

        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.PhysicsTick(time);
        }
    }

    [Inject]
    public TargetRegistry TargetLookupAccess
    {
        private get { return _targetLookup; }
        set { _targetLookup = value; }
    }

    [Inject]
    public TargetLinkIndex TargetPickerAccess
    {
        private get { return _targetPicker; }
        set { _targetPicker = value; }
    }

    [Inject]
    public TargetingService TargetFilterAccess
    {
        private get { return _targetFilter; }
        set { _targetFilter = value; }
    }

    protected override void Add(PlayerNode node)
    {
        VehicleWheelInfo wheelInfo = node.target;
        Simulation.WheelColliderData[] allWheelData = wheelInfo.wheelData;

        // Nodes with no wheel data are ignored, and the first collider stands for the whole set.
        if (allWheelData.Length > 0)
        {
            Transform trs = allWheelData[0].wheelColliderTransform;

            int targetId = getTargetIdFromTransform(trs);

            if (isValidTarget(targetId, wheelInfo))
            {
                GameObject gameObject = ObjectUtilities.GetRootObject(trs);

                // Only the first accepted node for a root creates the controller; later ones just
                // add their wheel data through yuu.
                if (_wheelControllers.ContainsKey(gameObject) == false)
                {
                    Rigidbody body = ObjectUtilities.FindParentRigidbody(trs);
                    WheelPhysicsController wheelController = new WheelPhysicsController(body);
                    _wheelControllers.Add(gameObject, wheelController);
                }

                _wheelControllers[gameObject].yuu(allWheelData);
            }
        }
    }

    protected override void Remove(PlayerNode node)
    {
        VehicleWheelInfo wheelInfo = node.target;
        Simulation.WheelColliderData[] allWheelData = wheelInfo.wheelData;

        // Removal skips the target check and looks only at the root object, so a node whose root
        // has no controller changes nothing.
        if (allWheelData.Length > 0)
        {
            GameObject gameObject = ObjectUtilities.GetRootObject(allWheelData[0].wheelColliderTransform);

            if (_wheelControllers.ContainsKey(gameObject))
            {
                if (_wheelControllers[gameObject].yuv(allWheelData) == 0)
                    _wheelControllers.Remove(gameObject);
            }
        }
    }

    int getTargetIdFromTransform(Transform trs)
    {
        GameObject currentGameObject = ObjectUtilities.GetRootObject(trs);

        if (TargetLookupAccess.ContainsObjectKey(TargetType.Player, currentGameObject))
        {
            int targetId = TargetLookupAccess.GetId(TargetType.Player, currentGameObject);
            return targetId;
        }

        // -1 marks a root that is not registered as a player target; isTargetIdInRange rejects it.
        return -1;
    }

    bool isValidTarget(int targetId, VehicleWheelInfo wheelInfo)
    {
        if (isTargetIdInRange(targetId))
            return true;

        // Without a valid player id, the vehicle still qualifies if AI owns it.
        return wheelInfo.IsOwnedByAi();
    }

    bool isTargetIdInRange(int targetId)
    {
        if (targetId < 0)
            return false;

        // Maps the target id to an entity id and accepts it only if IsMe holds for that entity.
        int entityID = TargetPickerAccess.GetValue(TargetType.Player, targetId);
        bool playerValidationOn = TargetFilterAccess.IsMe(TargetType.Player, entityID);

        return playerValidationOn;
    }
}
