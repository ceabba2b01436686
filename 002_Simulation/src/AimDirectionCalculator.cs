/*
 * Computes a shot direction for a lifetime node from a given origin. It picks one of three
 * sources: the aim target point, the aim's own direction or the muzzle's forward axis. While
 * either trigger is firing, it then scatters that direction randomly inside a cone set by the
 * node's accuracy. A separate helper reads the position of the indexed point on a PrefabSource.
 */
using System;
using UnityEngine;

internal static class AimDirectionCalculator
{
    public static Vector3 GetAimDirection(Vector3 a_origin, LifetimeNode a_node)
    {
        Vector3 direction = Vector3.zero;
        // While firing with free aim, the shot points from the origin to the target point. When
        // not firing, the aim's own direction is used. When firing with a blocked or overridden
        // aim, it falls back to the muzzle forward.
        if (!a_node.Aim.IsAimBlocked() && !a_node.Aim.IsAimOverridden() && (a_node.Trigger.IsPrimaryFiring() || a_node.Trigger.IsSecondaryFiring()))
        {
            direction = (a_node.Aim.GetTargetPoint() - a_origin).normalized;
        }
        else if (!a_node.Trigger.IsSecondaryFiring() && !a_node.Trigger.IsPrimaryFiring())
        {
            direction = a_node.Aim.GetAimDirection();
        }
        else
        {
            direction = a_node.Muzzle.GetTransform().forward;
        }

        if (a_node.Trigger.IsPrimaryFiring() || a_node.Trigger.IsSecondaryFiring())
        {
            direction = ApplySpread(direction, a_node.Accuracy.totalAccuracy);
        }
        return direction;
    }

    /// <summary>
    /// Tilts the direction sideways by tan(accuracy) times the spread factor, in a random direction
    /// around it. For a unit direction at 5 degrees and a factor of 1, the offset is about 0.087
    /// and the tilt is exactly 5 degrees.
    /// </summary>
    private static Vector3 ApplySpread(Vector3 a_direction, float a_accuracyDegrees)
    {
        float spreadFactor = SpreadMath.GetRandomSpreadFactor();
        float angle = SpreadMath.GetRandomAngle();
        float spreadRadius = Mathf.Tan(a_accuracyDegrees * Mathf.Deg2Rad);
        Vector3 perpendicular = GetPerpendicular(a_direction);
        Vector3 rotated = Quaternion.AngleAxis(angle, a_direction) * perpendicular;
        Vector3 offset = spreadRadius * spreadFactor * rotated;
        return (a_direction + offset).normalized;
    }

    private static Vector3 GetPerpendicular(Vector3 a_direction)
    {
        Vector3 perpendicular = Vector3.Cross(a_direction, Vector3.up);
        // Near-vertical directions give a tiny cross product with up. Below 0.1 squared length,
        // forward is used instead, so the axis stays usable.
        if (perpendicular.sqrMagnitude < 0.1f)
        {
            perpendicular = Vector3.Cross(a_direction, Vector3.forward);
        }
        return perpendicular.normalized;
    }

    public static Vector3 GetTargetPosition(PrefabSource a_source)
    {
        if (a_source != null && a_source.GetPoints() != null)
        {
            return a_source.GetPoints()[a_source.GetIndex()].position;
        }
        // A null source or a null point list logs an exception and yields the zero vector instead
        // of throwing.
        Utility.Console.LogException(new Exception(ObfuscatedStrings.GetString(1517136991)));
        return Vector3.zero;
    }
}
