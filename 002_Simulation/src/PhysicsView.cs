using UnityEngine;

internal interface PhysicsView
{
    GameObject teleportStartEffectAlly { get; }
    GameObject teleportEndEffectAlly { get; }
    GameObject teleportTrailEffectAlly { get; }
    GameObject teleportGlowingCenterEffectAlly { get; }
    GameObject teleportStartEffectEnemy { get; }
    GameObject teleportEndEffectEnemy { get; }
    GameObject teleportTrailEffectEnemy { get; }
    GameObject teleportGlowingCenterEffectEnemy { get; }
}
