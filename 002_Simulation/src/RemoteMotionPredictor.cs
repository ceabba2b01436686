/// <summary>
/// Drives a remote robot's rigidbodies from networked snapshots. Each Tick reads the three newest
/// history entries, extrapolates a velocity, steers it around hits on ArmorConnectorMask and moves
/// a smoothed pose a fraction of the way toward a predicted one. All poses are tracked at the world
/// centre of mass. ResetToRigidbody seeds them from a body, RequestReset defers that reseed to the
/// next Tick using the first body, and ApplyToBodies writes the smoothed pose back to every body.
/// Prediction waits until all three entries have non-negative timestamps.
/// </summary>
internal sealed class RemoteMotionPredictor : TimedEffect
{
    private float throttleScale = 2f;

    private float aimLerpScale = 0.49f;

    private float halfHeight;

    private RigidbodySnapshots[] recentSnapshots;

    private CommandBuilder commandBuilder;

    private ObjectRingBuffer<RigidbodySnapshots> history;

    private System.Collections.Generic.List<BotHandle> bodies;

    private WeaponRaycast weaponRaycast;

    private UnityEngine.Vector3 snapshotPosition = UnityEngine.Vector3.zero;

    private UnityEngine.Vector3 predictedPosition = UnityEngine.Vector3.zero;

    private UnityEngine.Vector3 smoothedPosition = UnityEngine.Vector3.zero;

    private UnityEngine.Quaternion snapshotRotation = UnityEngine.Quaternion.identity;

    private UnityEngine.Quaternion predictedRotation = UnityEngine.Quaternion.identity;

    private UnityEngine.Quaternion smoothedRotation = UnityEngine.Quaternion.identity;

    private RigidbodySnapshots lastSnapshot;

    private int playerId;

    private float elapsedTime;

    public float smoothingFactor = 0.1f;

    private float timeSinceSnapshot;

    private float aimLerpFactor = 1f;

    private UnityEngine.Ray obstacleRay;

    private bool resetPending;

    private float throttle = 1f;

    /// <summary>
    /// Seconds between the two newest snapshots. It starts at 0.2 and is kept at or above 0.0001
    /// once measured.
    /// </summary>
    private float snapshotInterval = 0.2f;

    public RemoteMotionPredictor(int id, ObjectRingBuffer<RigidbodySnapshots> entryHistory, System.Collections.Generic.List<BotHandle> thrustTransforms, WeaponRaycast raycast, ITimeSource localOrigin, CommandBuilder commandFactory, Svelto.DataStructures.FasterList<Block> cannonList)
    {
        playerId = id;
        commandBuilder = commandFactory;
        history = entryHistory;
        bodies = thrustTransforms;
        weaponRaycast = raycast;
        recentSnapshots = new RigidbodySnapshots[3];
        UnityEngine.Vector3[] array = GridConversion.urj(cannonList, Simulation.Hardware.Weapons.TargetType.Player);
        // Half the y spread between the first two points that GridConversion.urj returns for the
        // cannon list. AvoidObstacles keeps the centre this far from surfaces it hits.
        halfHeight = (array[1].y - array[0].y) * 0.5f;
        ResetToRigidbody(thrustTransforms[0].Rigidbody);
        elapsedTime = 0f;
    }

    public void SetSpeed(float throttle)
    {
        // Input is doubled and capped at 1: 0.3 gives 0.6, and anything from 0.5 upward gives 1.
        this.throttle = throttle * throttleScale;
        this.throttle = UnityEngine.Mathf.Min(this.throttle, 1f);
    }

    public float GetElapsedTime()
    {
        return elapsedTime;
    }

    public void ResetToRigidbody(UnityEngine.Rigidbody rigidbody)
    {
        UnityEngine.Vector3 centerOfMass = rigidbody.centerOfMass;
        UnityEngine.Vector3 point = rigidbody.position;
        UnityEngine.Quaternion rotation = rigidbody.rotation;
        // The world centre of mass is the position plus the rotated local centre. All three poses
        // jump there, which drops any smoothing in progress.
        UnityEngine.Vector3 point2 = point + rotation * centerOfMass;
        snapshotPosition = point2;
        predictedPosition = point2;
        smoothedPosition = point2;
        snapshotRotation = rotation;
        predictedRotation = rotation;
        smoothedRotation = rotation;
        resetPending = false;
    }

    public void RequestReset()
    {
        resetPending = true;
    }

    public void AddElapsedTime(float dt)
    {
        elapsedTime += dt;
    }

    public void Stop()
    {
    }

    public void Tick(float dt)
    {
        if (resetPending)
        {
            ResetToRigidbody(bodies[0].Rigidbody);
        }
        UpdateSnapshots(dt, ref recentSnapshots);
        UpdatePrediction(dt);
        ApplyToBodies(dt);
    }

    private UnityEngine.Vector3 PredictPosition(RigidbodySnapshots[] history, float dt)
    {
        UnityEngine.Vector3[] vectors = new UnityEngine.Vector3[]
        {
            history[2].Snapshots[0].Position,
            history[1].Snapshots[0].Position,
            history[0].Snapshots[0].Position
        };
        float[] array = new float[]
        {
            history[2].Timestamp,
            history[1].Timestamp,
            history[0].Timestamp
        };
        return vx.kiz(array, vectors, history[0].Timestamp + dt);
    }

    public void UpdatePrediction(float dt)
    {
        if (history == null || bodies == null)
        {
            return;
        }
        if (recentSnapshots[0].Timestamp < 0f || recentSnapshots[1].Timestamp < 0f || recentSnapshots[2].Timestamp < 0f)
        {
            return;
        }
        // Dividing the predicted displacement from the newest snapshot by the interval gives a
        // velocity. For example, 0.4 units ahead over a 0.2 s interval is 2 units per second.
        UnityEngine.Vector3 point = (PredictPosition(recentSnapshots, dt) - recentSnapshots[0].Snapshots[0].Position) / snapshotInterval;
        UnityEngine.Vector3 vector = point;
        vector = AvoidObstacles(snapshotPosition, snapshotRotation, point);
        // The predicted pose is always one step from the latest snapshot, while the smoothed pose
        // integrates from its own previous value.
        predictedPosition = snapshotPosition + dt * vector;
        // 57.29578 is 180 over pi, which converts radians to the degrees Quaternion.Euler expects.
        predictedRotation = UnityEngine.Quaternion.Euler(recentSnapshots[0].Snapshots[0].AngularVelocity * 57.29578f * dt) * snapshotRotation;
        vector = AvoidObstacles(smoothedPosition, smoothedRotation, point);
        smoothedPosition += dt * vector;
        smoothedRotation = UnityEngine.Quaternion.Euler(recentSnapshots[0].Snapshots[0].AngularVelocity * 57.29578f * dt) * smoothedRotation;
        smoothedPosition = UnityEngine.Vector3.Lerp(smoothedPosition, predictedPosition, smoothingFactor);
        smoothedRotation = UnityEngine.Quaternion.Slerp(smoothedRotation, predictedRotation, smoothingFactor);
    }

    public void ApplyToBodies(float dt)
    {
        int num = 0;
        foreach (BotHandle current in bodies)
        {
            if (!(current.Rigidbody == null))
            {
                try
                {
                    // Places each body so that its world centre of mass lands on the smoothed
                    // position, the inverse of ResetToRigidbody. A failure on one body is logged
                    // and the other bodies still move.
                    current.Rigidbody.position = smoothedPosition - smoothedRotation * current.Rigidbody.centerOfMass;
                    current.Rigidbody.rotation = smoothedRotation;
                }
                catch (System.Exception ex)
                {
                    Utility.Console.LogException(ex);
                }
                num++;
            }
        }
        if (weaponRaycast != null && recentSnapshots[0] != null && recentSnapshots[0].BodyState != null)
        {
            // Vector3.Lerp clamps its factor at 1. The aim point therefore moves the whole way
            // once about 2.04 intervals have passed, since 0.49 × 2.04 ≈ 1.
            weaponRaycast.aimPoint = UnityEngine.Vector3.Lerp(weaponRaycast.aimPoint, recentSnapshots[0].BodyState.Velocity, aimLerpFactor);
        }
    }

    private void UpdateSnapshots(float dt, ref RigidbodySnapshots[] list)
    {
        int num = history.LastIndex();
        // Reads the newest three ring entries with wrap-around: with capacity 8 and last index 1,
        // it reads entries 7, 0 and 1.
        list[2] = history.Get((num - 2 + history.Capacity()) % history.Capacity());
        list[1] = history.Get((num - 1 + history.Capacity()) % history.Capacity());
        list[0] = history.Get(num);
        // A new snapshot is recognised by reference, not by content. Only then are the interval,
        // the snapshot pose and the elapsed time reset.
        if (list[0] != lastSnapshot)
        {
            snapshotInterval = list[0].Timestamp - list[1].Timestamp;
            if (snapshotInterval <= 0.0001f)
            {
                snapshotInterval = 0.0001f;
            }
            timeSinceSnapshot = 0f;
            lastSnapshot = list[0];
            snapshotPosition = list[0].Snapshots[0].Position;
            snapshotRotation = list[0].Snapshots[0].Rotation;
        }
        else
        {
            timeSinceSnapshot += dt;
        }
        // Aim blending grows with the time since the snapshot: 0.1 s into a 0.2 s interval gives
        // 0.49 × 0.5 = 0.245.
        aimLerpFactor = aimLerpScale * timeSinceSnapshot / snapshotInterval;
    }

    private UnityEngine.Vector3 AvoidObstacles(UnityEngine.Vector3 pos, UnityEngine.Quaternion rot, UnityEngine.Vector3 vector)
    {
        // Casts along the velocity for one second's travel, its magnitude. On a hit, the velocity
        // is turned toward a point half the height off the surface along its normal, keeping the
        // same speed.
        obstacleRay = new UnityEngine.Ray(pos, vector + vector.normalized * halfHeight);
        UnityEngine.RaycastHit raycastHit;
        bool flag = UnityEngine.Physics.Raycast(obstacleRay, out raycastHit, vector.magnitude, LayerMasks.ArmorConnectorMask);
        if (flag)
        {
            UnityEngine.Vector3 vector2 = raycastHit.point + raycastHit.normal * halfHeight - pos;
            vector2 = vector2.normalized * vector.magnitude;
            return vector2;
        }
        return vector;
    }
}
