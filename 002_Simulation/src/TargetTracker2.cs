/*
 * Tests whether a world point lies within a squared distance of a registered target's axis-aligned
 * box. RegisterTargets builds the target's points from grid cells. IsWithinRange moves the point
 * into the target's local frame using the injected transform and offset services, shifts the box
 * by the same offset, and sums the squared gaps per axis. RegisterTargets must run for an id
 * before any other call for that id.
 */
using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;

internal sealed class TargetTracker2
{
    private Dictionary<int, agw> _targets = new Dictionary<int, agw>();

    [Inject]
    public PositionRegistry OffsetService { private get; set; }

    [Inject]
    public bdg TransformService { private get; set; }

    /// <summary>
    /// Registering an id that is already present throws from Dictionary.Add.
    /// </summary>
    public void RegisterTargets(int id, IEnumerable<CubeCellState> cells)
    {
        agw target = new agw();
        target.Points = GridConversion.urj(cells, TargetType.Player);
        _targets.Add(id, target);
    }

    public bool IsWithinRange(int id, Vector3 point, float maxSqrDistance)
    {
        Vector3 localPoint = ToLocalSpace(id, point);
        Vector3[] bounds = GetLocalBounds(id);
        return IsWithinRange(id, localPoint, maxSqrDistance, bounds);
    }

    /// <summary>
    /// The target's origin is its position plus its rotation applied to the offset; the inverse
    /// rotation then removes the target's orientation from the difference.
    /// </summary>
    private Vector3 ToLocalSpace(int id, Vector3 point)
    {
        Vector3 origin = TransformService.tyh(TargetType.Player, id) + TransformService.tyj(TargetType.Player, id) * OffsetService.GetPosition(id);
        return Quaternion.Inverse(TransformService.tyj(TargetType.Player, id)) * (point - origin);
    }

    /// <summary>
    /// Copies the first two points into a new array, so the stored points stay unchanged. Index 0
    /// serves as the minimum corner and index 1 as the maximum, both shifted into the frame
    /// ToLocalSpace produces.
    /// </summary>
    private Vector3[] GetLocalBounds(int id)
    {
        Vector3[] bounds = new Vector3[2];
        Array.Copy(_targets[id].Points, bounds, 2);
        Vector3 offset = OffsetService.GetPosition(id);
        for (int i = 0; i < bounds.Length; i++)
        {
            bounds[i] -= offset;
        }
        return bounds;
    }

    /// <summary>
    /// Only the part of each axis that lies outside the box counts. With a box spanning 0..2 on x
    /// and a point at x = 5, this adds 9. A point inside the box on all three axes gives 0.
    /// </summary>
    private bool IsWithinRange(int id, Vector3 point, float maxSqrDistance, Vector3[] bounds)
    {
        float sqrDistance = 0f;
        if (point.x < bounds[0].x)
        {
            sqrDistance += Square(point.x - bounds[0].x);
        }
        else if (point.x > bounds[1].x)
        {
            sqrDistance += Square(point.x - bounds[1].x);
        }
        if (point.y < bounds[0].y)
        {
            sqrDistance += Square(point.y - bounds[0].y);
        }
        else if (point.y > bounds[1].y)
        {
            sqrDistance += Square(point.y - bounds[1].y);
        }
        if (point.z < bounds[0].z)
        {
            sqrDistance += Square(point.z - bounds[0].z);
        }
        else if (point.z > bounds[1].z)
        {
            sqrDistance += Square(point.z - bounds[1].z);
        }
        return sqrDistance <= maxSqrDistance;
    }

    private float Square(float value)
    {
        return value * value;
    }

    /// <summary>
    /// Only clears visibility. The entry stays in the dictionary, so the same id cannot be
    /// registered again.
    /// </summary>
    public void ResetTarget(int id)
    {
        HideTarget(id);
    }

    private void HideTarget(int id)
    {
        _targets[id].IsVisible = false;
    }
}
