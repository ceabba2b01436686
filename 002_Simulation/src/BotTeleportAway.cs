using System.Collections.Generic;
using Svelto.ES.Legacy;
using Svelto.Observer;
using Svelto.Ticker;
using UnityEngine;

internal sealed class BotTeleportAway : IComponent, IPhysicallyTickable, IAlignmentRectifierListener
{
    private const float BladeHoverHeight = 1f;
    private const float BladeSpringStrength = 20f;
    private const float BladeDamping = 4f;
    private const float BladeDriveAcceleration = 10f;

    private List<CubeHoverBlade> _blades = new List<CubeHoverBlade>();

    private Rigidbody _body;

    private CubeDataProvider _cameraDirections;

    private bool _enabled = true;

    private bool _stunned;

    public void pwg(GameObject root, ITicker ticker, ActionRegistry actions)
    {
        pwg(root, ticker, null, actions);
    }

    public void pwg(GameObject root, ITicker ticker, CubeDataProvider cameraDirections, ActionRegistry actions)
    {
        CubeHoverBlade[] blades = root.GetComponentsInChildren<CubeHoverBlade>();

        if (blades.Length == 0)
            return;

        for (int i = 0; i < blades.Length; i++)
            blades[i].manager = this;

        _blades.AddRange(blades);
        _body = root.GetComponentInChildren<Rigidbody>();
        _cameraDirections = cameraDirections;
        ticker.Add(this);
        actions.AddAction(new ObserverAction<MachineStunnedData>(OnMachineStunned));
    }

    public float GetBladeOffset(CubeHoverBlade blade)
    {
        if (blade != null)
            return BladeHoverHeight + Vector3.Dot(blade.transform.position - _body.worldCenterOfMass, -_body.transform.up);

        float offset = 0f;
        for (int i = 0; i < _blades.Count; i++)
        {
            CubeHoverBlade current = _blades[i];
            if (current != null && current.gameObject.activeSelf)
                offset = Mathf.Max(offset, GetBladeOffset(current));
        }
        return offset;
    }

    public void AlignmentRectifierStarted()
    {
        _enabled = false;
    }

    public void AlignmentRectifierEnded()
    {
        _enabled = true;
    }

    private void OnMachineStunned(ref MachineStunnedData data)
    {
        _stunned = data.isStunned;
    }

    public void PhysicsTick(float deltaSec)
    {
        _blades.RemoveAll(b => b == null);

        if (!_enabled || _stunned || _body == null)
            return;

        int activeBlades = 0;
        for (int i = 0; i < _blades.Count; i++)
        {
            if (_blades[i].gameObject.activeSelf)
                activeBlades++;
        }

        if (activeBlades == 0)
            return;

        Vector3 down = -_body.transform.up;
        float massPerBlade = _body.mass / activeBlades;

        for (int i = 0; i < _blades.Count; i++)
        {
            CubeHoverBlade blade = _blades[i];
            if (!blade.gameObject.activeSelf)
                continue;

            Vector3 bladePosition = blade.transform.position;
            RaycastHit hit;
            if (!Physics.Raycast(bladePosition, down, out hit, BladeHoverHeight))
                continue;

            float compression = 1f - hit.distance / BladeHoverHeight;
            float verticalSpeed = Vector3.Dot(_body.velocity, hit.normal);
            Vector3 lift = hit.normal * (compression * BladeSpringStrength - verticalSpeed * BladeDamping) * massPerBlade;
            _body.AddForceAtPosition(lift, bladePosition);

            if (blade.cubeInput != null)
                _body.AddForceAtPosition(DriveDirection(blade.cubeInput) * BladeDriveAcceleration * massPerBlade, bladePosition);
        }
    }

    private Vector3 DriveDirection(CubeInput input)
    {
        Vector3 forward;
        Vector3 right;
        if (_cameraDirections != null)
        {
            forward = _cameraDirections.GetForwardFlatNormalized();
            right = _cameraDirections.GetRightFlatNormalized();
        }
        else
        {
            forward = Vector3.ProjectOnPlane(_body.transform.forward, Vector3.up).normalized;
            right = Vector3.ProjectOnPlane(_body.transform.right, Vector3.up).normalized;
        }

        Vector3 direction = Vector3.zero;
        if (input.Forward)
            direction += forward;
        if (input.Back)
            direction -= forward;
        if (input.Right || input.StrafeRight)
            direction += right;
        if (input.Left || input.StrafeLeft)
            direction -= right;
        return direction.normalized;
    }
}
