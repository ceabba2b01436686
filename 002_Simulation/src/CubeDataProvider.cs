/*
 * Derives camera- and player-relative direction vectors and rotation angles each physics tick, and
 * exposes them through getters. Injection hooks SetupCamera to tutorial step starts and requests
 * control settings; the answer decides whether the camera follows the target. SetupCamera captures
 * the local player's transform and the main camera's transform. PhysicsTick then recomputes the
 * values in a fixed order, reading the previous tick's camera forward before overwriting it.
 */
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Ticker;
using UnityEngine;

sealed class CubeDataProvider : IWaitForFrameworkDestruction, IInjectionListener, IPhysicallyTickable
{
    void IInjectionListener.OnDependenciesInjected()
    {
        tutorialEventHub.AddStepStartedListener(SetupCamera);
        var notificator = serviceFactory.Create<mf>();
        // Camera-control type turns target following on, and vertical strafing decides whether the
        // camera may rotate.
        notificator.SetAnswer(new ServiceAnswer<ControlSettings>(settings =>
        {
            _followTarget = settings.controlType == ControlType.CameraControl;
            _canRotateCamera = settings.verticalStrafing;
        }));
        notificator.Execute();
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        tutorialEventHub.RemoveStepStartedListener(SetupCamera);
    }

    void IPhysicallyTickable.PhysicsTick(float deltaSec)
    {
        if (_followTarget && _cameraTransform != null)
        {
            _currentForward = _cameraTransform.forward;
            _currentRight = _cameraTransform.right;
            _currentUp = _cameraTransform.up;

            // Order matters here. The horizontal difference needs _lastForward from the previous
            // tick, and the axis rotations read the flat forward computed just before them.
            CalculateHorizontalDifference();
            CalculateFlatVectors();
            CalculateAxisRotations();

            _lastForward = _cameraTransform.forward;
        }
    }

    [Inject]
    public TutorialEventHub tutorialEventHub { private get; set; }

    [Inject]
    public RigidbodyLocator rigidbodyLocator { private get; set; }

    [Inject]
    public TargetingService targetingService { private get; set; }

    [Inject]
    public IServiceRequestFactory serviceFactory { private get; set; }

    public Vector3 GetForwardFlatNormalized() { return _forwardFlatNormalized; }

    public Vector3 GetRightFlatNormalized() { return _rightFlatNormalized; }

    public float GetYAxisRotation() { return _yAxisRotation; }

    public float GetXAxisRotation() { return _xAxisRotation; }

    public float GetRotationPercentage() { return _rotationPercentage; }

    public float GetHorDifference() { return _horDifference; }

    public bool IsFollowingTarget() { return _followTarget; }

    public bool CanRotateCamera() { return _canRotateCamera; }

    public Vector3 GetForward() { return _currentForward; }

    public Vector3 GetRight() { return _currentRight; }

    public Vector3 GetUp() { return _currentUp; }

    void SetupCamera(SlotData slot)
    {
        int id = slot.icon.LastWeaponIndex;
        // Only the local player's slot is handled, and only with following on. Its LastWeaponIndex
        // is the id passed to the rigidbody lookup.
        if (targetingService.IsMe(TargetType.Player, slot.id) && _followTarget)
        {
            var playerRigidBody = rigidbodyLocator.GetRigidbody(TargetType.Player, id);
            if (playerRigidBody == null)
            {
                // Without a rigidbody, following is turned off and the transforms stay as they
                // were.
                _followTarget = false;
                return;
            }

            _playerTransform = playerRigidBody.transform;
            _cameraTransform = Camera.main.transform;
            _followTarget = true;
        }
    }

    public void SetControlType(ControlType controlType)
    {
        _followTarget = controlType == ControlType.CameraControl;
    }

    public bool IsRotating()
    {
        // True when the camera turned at least 5 degrees since the last tick, or when the player's
        // heading is more than 5 degrees off the flat forward.
        return _horDifference >= 5f || Mathf.Abs(_yAxisRotation) > 5f;
    }

    void CalculateHorizontalDifference()
    {
        var angle = _cameraTransform.forward;
        angle.y = 0;
        var other = _lastForward;
        other.y = 0;
        // Per-tick yaw change, from 0 to 180 degrees, with both forwards flattened.
        _horDifference = Vector3.Angle(angle, other);
    }

    void CalculateAxisRotations()
    {
        var angle = _playerTransform.forward;
        _yAxisRotation = Vector3.Angle(_forwardFlatNormalized, angle);
        // The unsigned angle takes its sign from whether the cross product of the flat forward and
        // the player forward points along the player's up axis.
        var newSign = Mathf.Sign(Vector3.Dot(_playerTransform.up, Vector3.Cross(_forwardFlatNormalized, angle)));
        _yAxisRotation *= newSign;
        _xAxisRotation = _cameraTransform.rotation.eulerAngles.x;
        // Maps the Euler x angle from 0..360 to -180..180, so 350 becomes -10.
        if (_xAxisRotation > 180f)
            _xAxisRotation -= 360f;

        CalculateRotationPercentage();
    }

    void CalculateRotationPercentage()
    {
        // Both forwards are unit vectors, so this difference of their y components lies between -2
        // and 2.
        _rotationPercentage = _cameraTransform.forward.y - _playerTransform.forward.y;
    }

    void CalculateFlatVectors()
    {
        Vector3 cameraForward = _cameraTransform.forward;
        Vector3 playerUp = _playerTransform.up;

        // Projected onto the world horizontal plane. Looking straight up or down gives a zero
        // vector, and both flat vectors then come out zero.
        cameraForward = Vector3.ProjectOnPlane(cameraForward, Vector3.up);

        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, 90, 0);
        Vector3 cameraRight = rotation * cameraForward;

        float angle = Vector3.Angle(playerUp, Vector3.up);

        Vector3 cross = Vector3.Cross(playerUp, Vector3.up);

        Vector3 mix = cameraRight;
        mix += cameraForward;
        mix.Normalize();

        float dotProduct = Vector3.Dot(cross.normalized, cameraRight.normalized);

        // When the player is nearly upright or upside down, the cross product is tiny, so only its
        // sign is kept and the weight becomes a full ±1.
        if (cross.magnitude < 0.01)
            dotProduct = Mathf.Sign(dotProduct);

        angle *= -dotProduct;

        rotation = Quaternion.AngleAxis(angle, cameraRight);

        // The horizontal camera forward is pitched about camera right by the player's tilt, then
        // projected onto the player's plane. Right is this forward turned 90 degrees about player
        // up.
        _forwardFlatNormalized = rotation * cameraForward;
        _forwardFlatNormalized = Vector3.ProjectOnPlane(_forwardFlatNormalized, playerUp);
        _forwardFlatNormalized.Normalize();
        rotation =  Quaternion.AngleAxis(90, playerUp);
        _rightFlatNormalized = rotation * _forwardFlatNormalized;

        Debug.DrawLine(_playerTransform.position, _playerTransform.position + _forwardFlatNormalized * 200, Color.white);
    }

    public bool IsYRotationAboveThreshold(float zoomSensitivity)
    {
        // The threshold scales with the argument: a sensitivity of 2 needs more than 10 degrees.
        return Mathf.Abs(_yAxisRotation) > 5 * zoomSensitivity;
    }

    public bool IsRotationAboveThreshold(float yAxisRotation, float rotationSpeed)
    {
        return Mathf.Abs(yAxisRotation) > 5 * rotationSpeed;
    }

    public bool IsHorizontalDifferenceSignificant()
    {
        return Mathf.Abs(_horDifference) > 5;
    }

    public float GetYRotationFactor()
    {
        return Mathf.Abs(_yAxisRotation) / 5f;
    }

    Transform _cameraTransform;
    Transform _playerTransform;
    bool _followTarget;
    bool _canRotateCamera = true;
    Vector3 _lastForward = Vector3.zero;
    float _horDifference;
    float _yAxisRotation;
    float _xAxisRotation;
    float _rotationPercentage;
    Vector3 _forwardFlatNormalized = Vector3.zero;
    Vector3 _rightFlatNormalized = Vector3.zero;
    Vector3 _currentForward;
    Vector3 _currentRight;
    Vector3 _currentUp;
}
