/*
 * Immutable record of a single weapon hit or a pre-fire pose, passed by value. Three constructors
 * fill different subsets of the readonly fields, and each first calls this() so that every field
 * it skips holds its default value.
 */
using Network;
using Simulation;
using Simulation.Hardware.Weapons;
using UnityEngine;

internal struct HitInfo
{
  public readonly Vector3 Position;
  public readonly Quaternion Rotation;
  public readonly Vector3 Direction;
  public readonly bool IsCritical;
  public readonly bool IsPenetrating;
  public readonly Rigidbody TargetBody;
  public readonly TargetType TargetKind;
  public readonly ItemDescriptor Item;
  public readonly bool HasDamage;
  public readonly bool HasImpact;
  public readonly bool IsFriendly;
  public readonly bool IsGrounded;
  public readonly bool IsExplosive;
  /// <summary>
  /// Holds a hit index, or a weapon id when built by the pre-fire constructor.
  /// </summary>
  public readonly int Index;
  public readonly bool IsVisible;
  public readonly bool IsLocal;
  public readonly int Seed;

  /// <summary>
  /// Sets Seed, IsVisible and IsLocal but not Index, which stays 0.
  /// </summary>
  public HitInfo(TargetType targetKind, ItemDescriptor item, bool hasDamage, bool isFriendly, bool hasImpact, Vector3 position, Quaternion rotation, Vector3 direction, bool isGrounded = false, bool isCritical = false, bool isPenetrating = false, bool isExplosive = false, Rigidbody targetBody = null, int seed = 0, bool isVisible = true, bool isLocal = false)
    : this()
  {
    this.Position = position;
    this.Rotation = rotation;
    this.Direction = direction;
    this.Item = item;
    this.HasDamage = hasDamage;
    this.HasImpact = hasImpact;
    this.IsFriendly = isFriendly;
    this.IsCritical = isCritical;
    this.IsPenetrating = isPenetrating;
    this.IsExplosive = isExplosive;
    this.IsGrounded = isGrounded;
    this.TargetBody = targetBody;
    this.TargetKind = targetKind;
    this.IsVisible = isVisible;
    this.IsLocal = isLocal;
    this.Seed = seed;
  }

  /// <summary>
  /// Indexed variant: sets Index but not Seed, and leaves IsVisible false rather than true as in
  /// the other full constructor.
  /// </summary>
  public HitInfo(int index, TargetType targetKind, ItemDescriptor item, bool hasDamage, bool isFriendly, bool hasImpact, Vector3 position, Quaternion rotation, Vector3 direction, bool isGrounded = false, bool isCritical = false, bool isPenetrating = false, bool isExplosive = false, Rigidbody targetBody = null, bool isLocal = false)
    : this()
  {
    this.Index = index;
    this.Position = position;
    this.Rotation = rotation;
    this.Direction = direction;
    this.Item = item;
    this.HasDamage = hasDamage;
    this.HasImpact = hasImpact;
    this.IsFriendly = isFriendly;
    this.IsCritical = isCritical;
    this.IsPenetrating = isPenetrating;
    this.IsExplosive = isExplosive;
    this.IsGrounded = isGrounded;
    this.TargetBody = targetBody;
    this.TargetKind = targetKind;
    this.IsLocal = isLocal;
  }

  /// <summary>
  /// Pre-fire pose form: the weapon id goes into Index and the scale vector into Direction. Every
  /// flag, TargetBody and Item keep their defaults.
  /// </summary>
  public HitInfo(int weaponId, Vector3 preFirePosition, Quaternion preFireRotation, Vector3 scale)
    : this()
  {
    this.Position = preFirePosition;
    this.Rotation = preFireRotation;
    this.Direction = scale;
    this.Index = weaponId;
  }
}
