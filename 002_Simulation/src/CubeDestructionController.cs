/*
 * Runs the fly-apart animation for a destroyed cube's pieces. DestroyThisComponent starts
 * StartEffect, which waits until the root object is inactive, detaches the target, loads an effect
 * prefab, starts one DetonateComponent per piece through TaskRunner, and then removes this
 * controller. Each DetonateComponent attaches an effect to its piece and unparents the piece. Over
 * a random duration it pushes the piece along a blast direction with a fading lift, turns it
 * toward a random rotation and shrinks it at the end. It stops early if the root becomes active
 * again.
 */
using System;
using System.Collections;
using UnityEngine;

public class CubeDestructionController : MonoBehaviour
{
    /// <summary>
    /// Per-frame displacement along blastDirection at the start of a piece's flight; it falls
    /// linearly to zero.
    /// </summary>
    private float blastStrength;
    /// <summary>
    /// Bound, in degrees, of the random extra rotation on each axis.
    /// </summary>
    private float spinRate;
    private float upwardForce;
    private float blastDuration;
    
    /// <summary>
    /// Bounds in degrees for the random tilt magnitude; the constructor sets them to 30 and 145.
    /// </summary>
    [Range(0f, 1f)]
    private Vector2 angleOffset;

    /// <summary>
    /// Fraction of progress after which shrinking starts; at 0.8 only the last 20% shrinks. It must
    /// stay below 1 because the scale remap divides by one minus it.
    /// </summary>
    [Range(0f, 1f)]
    private float scaleInitiation = 0.8f;

    public CubeDestructionController()
        : base()
    {
        this.blastStrength = 0.4f;
        this.spinRate = 89f;
        this.upwardForce = 0.3f;
        this.blastDuration = 1f;
        this.angleOffset = new Vector2(30f, 145f);
    }

    //
    // Methods
    //
    public void DestroyThisComponent(Transform _target, CubeDestructionData[] _pieces, Vector3 _destroyPoint)
    {
        this.StartCoroutine(this.StartEffect(_target, _pieces, _destroyPoint));
    }

    private IEnumerator DetonateComponent(Transform _pieceToDestroy, GameObject _parentCube, Vector3 _destroyPoint, GameObject _effect)
    {
        // The effect is parented to the piece at local zero so it travels with it. The piece is
        // then unparented and moves in world space.
        GameObject prefabObject = UnityEngine.Object.Instantiate(_effect, this.transform.position, Quaternion.identity) as GameObject;
        prefabObject.transform.parent = _pieceToDestroy;
        prefabObject.transform.localPosition = Vector3.zero;
        prefabObject.SetActive(true);
        _pieceToDestroy.parent = null;

        float elapsed = 0f;
        float progress = 0f;
        // Points from the piece toward the destroy point and is only used as the tilt axis.
        Vector3 burstDirection = _destroyPoint - _pieceToDestroy.position;
        burstDirection.Normalize();
        Vector3 lift = Vector3.zero;
        // Lift is random between half and all of upwardForce. For example, 0.3 gives 0.15 to 0.3
        // per frame, fading to zero.
        Vector3 startLift = Vector3.up * this.upwardForce * UnityEngine.Random.Range(0.5f, 1f);

        float tiltAngle = UnityEngine.Random.Range(this.angleOffset.x, this.angleOffset.y);
        int sign;
        // The integer Range excludes its maximum, so this picks 0 or 1 with even chance, giving a
        // random tilt sign.
        if (UnityEngine.Random.Range(0, 2) != 0)
        {
            sign = 1;
        }
        else
        {
            sign = -1;
        }
        tiltAngle = tiltAngle * sign;

        // Subtracts the Euler angles of a tilt rotation about burstDirection from the destroy
        // point and normalizes the result.
        Vector3 blastDirection = Vector3.Normalize(_destroyPoint - Quaternion.AngleAxis(tiltAngle, burstDirection).eulerAngles);
        Quaternion startRotation = _pieceToDestroy.localRotation;
        float spinX = UnityEngine.Random.Range(-this.spinRate, this.spinRate);
        float spinY = UnityEngine.Random.Range(-this.spinRate, this.spinRate);
        float spinZ = UnityEngine.Random.Range(-this.spinRate, this.spinRate);
        Quaternion endRotation = startRotation * Quaternion.Euler(spinX, spinY, spinZ);
        Vector3 startScale = _pieceToDestroy.localScale;
        // Remaps progress from the shrink window to 0..1. With 0.8 the factor is 5, so progress
        // 0.9 gives a scale progress of 0.5.
        float scaleFactor = 1f / (1f - this.scaleInitiation);
        // Duration is random between 75% and 100% of blastDuration, so pieces do not land
        // together.
        float duration = UnityEngine.Random.Range(this.blastDuration * 0.75f, this.blastDuration);

        // The loop also ends when the root object becomes active again, so a restored cube stops
        // its pieces mid-flight.
        while (elapsed < duration && !_parentCube.activeInHierarchy)
        {
            elapsed = elapsed + Time.deltaTime;
            progress = elapsed / duration;
            float blastForce = Mathf.Lerp(this.blastStrength, 0f, progress);
            lift = Vector3.Lerp(startLift, Vector3.zero, progress);
            // Sine of pi times progress: 0 at the start, 1 at the halfway point, 0 at the end.
            float arc = Mathf.Sin(Mathf.Lerp(0f, 3.1415927f, progress));
            // The piece has no parent now, so its start local rotation equals its world rotation.
            _pieceToDestroy.rotation = Quaternion.Lerp(startRotation, endRotation, progress);
            if (progress > this.scaleInitiation)
            {
                float scaleProgress = (progress - this.scaleInitiation) * scaleFactor;
                _pieceToDestroy.localScale = Vector3.Lerp(startScale, Vector3.zero, scaleProgress);
            }
            // At progress 0.5 the piece moves 0.2 against blastDirection and drops 0.5 upward
            // units, offset by half of startLift.
            _pieceToDestroy.position -= blastDirection * blastForce + Vector3.up * arc * 0.5f - lift;
            yield return null;
        }

        // Only the effect is destroyed. The piece stays where the loop left it.
        UnityEngine.Object.Destroy(prefabObject);
    }

    private IEnumerator StartEffect(Transform _target, CubeDestructionData[] _pieces, Vector3 _destroyPoint)
    {
        GameObject rootObject = _target.parent.gameObject;
        // Waits until the root object itself is deactivated before anything moves.
        while (rootObject.activeSelf)
        {
            yield return null;
        }
        // Waits one more physics step after deactivation.
        yield return new WaitForFixedUpdate();

        _target.parent = null;
        // Loads the effect prefab once and shares it across all pieces.
        GameObject loadedEffect = Resources.Load(ObfuscatedStrings.GetString(1517078429)) as GameObject;
        for (int i = 0; i < _pieces.Length; i++)
        {
            TaskRunner.Instance.Run(new Func<IEnumerator>(() => this.DetonateComponent(_pieces[i].piece, rootObject, _destroyPoint, loadedEffect)));
        }
        // Removes this controller once every piece animation has been handed to TaskRunner.
        UnityEngine.Object.Destroy(this);
    }
}

/// <summary>
/// Snapshot of a piece's parent and local transform, used to put the piece back. Rotation is stored
/// as Euler angles.
/// </summary>
[Serializable]
public class CubeDestructionData
{
    //
    // Fields
    //
    public Transform piece;
    public Transform parent;
    public Vector3 piecePosition;
    public Vector3 pieceRotation;
    public Vector3 pieceScale;

    //
    // Constructors
    //
    public CubeDestructionData(Transform _piece, Transform _parent, Vector3 _piecePosition, Vector3 _pieceRotation, Vector3 _pieceScale)
    {
        this.piece = _piece;
        this.parent = _parent;
        this.piecePosition = _piecePosition;
        this.pieceRotation = _pieceRotation;
        this.pieceScale = _pieceScale;
    }
}
