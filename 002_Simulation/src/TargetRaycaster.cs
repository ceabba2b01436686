/*
 * Finds what a weapon ray hits. FindTarget first probes the shooter's own machine on a player
 * mask, then stores an environment mask in the static ActiveMask and calls CastRay. CastRay
 * resolves shields, damageable targets and a plain environment fallback. FindTargetDirect skips
 * both the probe and the shield pass. Damageable hits are expanded by ScanHitVoxels into per-voxel
 * world-space HitPoints. Every call shares ActiveMask, scanRequest and singleHit.
 */
using UnityEngine;

internal static class TargetRaycaster
{
    /// <summary>
    /// PrimaryTag is used as query.Tag by the weapon engine. PassThroughTag triggers the second
    /// voxel scan in ScanHitVoxels.
    /// </summary>
    public static readonly string PrimaryTag = ObfuscatedStrings.GetString(1517136410);
    public static readonly string SecondaryTag = ObfuscatedStrings.GetString(1517136902);
    public static readonly string PassThroughTag = ObfuscatedStrings.GetString(1517137901);

#pragma warning disable 0162
    /// <summary>
    /// CastRay reads this mask. Each FindTarget or FindTargetDirect call overwrites it before
    /// casting, so its value holds only for the call that set it.
    /// </summary>
    public static int ActiveMask = LayerMasks.DrivableSurfaceMask;
    public static int PlayerMask = LayerMasks.TerrainOnlyMask;
    public static int EnvironmentMask = LayerMasks.ArmorConnectorMask;
    public static int AltMask = LayerMasks.WheelLayerIndex;

    /// <summary>
    /// One scan request and a one-slot hit buffer, reused by every call. singleHit[0] is valid only
    /// until the next call.
    /// </summary>
    private static VoxelScanner.ScanRequest scanRequest = new VoxelScanner.ScanRequest();
    private static HitPoint[] singleHit = new HitPoint[1];

    /// <summary>
    /// Single-hit form. The same ray serves the player probe and the environment cast, and the
    /// result is copied out of singleHit.
    /// </summary>
    public static bool FindTarget(ref TargetRay ray, ref TargetQuery query, ref HitPoint hit)
    {
        int hitCount;
        var result = FindTarget(ref ray, ref ray, ref query, singleHit, out hitCount, 1);
        hit = singleHit[0];
        return result;
    }

    public static bool FindTarget(ref TargetRay playerRay, ref TargetRay environmentRay, ref TargetQuery query, ref HitPoint hit)
    {
        int hitCount;
        var result = FindTarget(ref playerRay, ref environmentRay, ref query, singleHit, out hitCount, 1);
        hit = singleHit[0];
        return result;
    }

    public static bool FindTarget(ref TargetRay ray, ref TargetQuery query, HitPoint[] hits, out int hitCount, int maxHits)
    {
        return FindTarget(ref ray, ref ray, ref query, hits, out hitCount, maxHits);
    }

    /// <summary>
    /// Resets every slot of hits first. Then it probes playerRay for the shooter's own voxels. Only
    /// when none are found does it cast environmentRay with the mask chosen below.
    /// </summary>
    public static bool FindTarget(ref TargetRay playerRay, ref TargetRay environmentRay, ref TargetQuery query, HitPoint[] hits, out int hitCount, int maxHits)
    {
        hitCount = 0;

        for (int i = 0; i < hits.Length; i++)
        {
            hits[i].Reset(ref playerRay);
        }

        // Three branches pick the probe mask and the later ActiveMask: skipping shields, the query
        // team counted as an ally player, or neither.
        if (query.SkipShields)
        {
            // A true result means the probe hit voxels owned by query.Team. hits then holds those
            // voxels and hitCount is left at 0.
            if (ScanPlayers(ref playerRay, ref query, hits, LayerMasks.ChassisOnlyMask))
            {
                return true;
            }

            ActiveMask = LayerMasks.DrivableSurfaceWithTerrainMask;
        }
        else
        {
            var isAlly = query.TeamChecker.IsAlly(Simulation.Hardware.Weapons.TargetType.Player, query.Team);

            if (isAlly)
            {
                if (ScanPlayers(ref playerRay, ref query, hits, LayerMasks.TerrainOnlyMask))
                {
                    return true;
                }

                ActiveMask = LayerMasks.DrivableSurfaceMask;
            }
            else
            {
                if (ScanPlayers(ref playerRay, ref query, hits, LayerMasks.VehicleChassisMask))
                {
                    return true;
                }

                ActiveMask = LayerMasks.FullContactMask;
            }
        }

        // Shields are checked and allies are not filtered, so ally hits come back flagged rather
        // than dropped.
        return CastRay(ref environmentRay, ref query, true, hits, out hitCount, false);
    }

    public static bool FindTargetDirect(ref TargetRay ray, ref TargetQuery query, ref HitPoint hit)
    {
        var result = FindTargetDirect(ref ray, ref query, singleHit, true);
        hit = singleHit[0];
        return result;
    }

    /// <summary>
    /// Direct mode has no shooter probe and no shield pass. ActiveMask depends on whether
    /// query.Team equals the local player's id.
    /// </summary>
    public static bool FindTargetDirect(ref TargetRay ray, ref TargetQuery query, HitPoint[] hits, bool ignoreAllies)
    {
        for (int i = 0; i < hits.Length; i++)
        {
            hits[i].Reset(ref ray);
        }

        var localPlayerId = query.TeamChecker.GetLocalPlayerId();

        if (query.Team == localPlayerId)
        {
            ActiveMask = LayerMasks.DrivableSurfaceMask;
        }
        else
        {
            ActiveMask = LayerMasks.DrivableSurfaceWithTerrainMask;
        }

        int hitCount;

        return CastRay(ref ray, ref query, false, hits, out hitCount, ignoreAllies);
    }

    /// <summary>
    /// Returns whether the final casts hit anything, which is not the same as whether hits was
    /// filled. Slot contents, by priority: a damageable target's voxels, else an own-tagged shield
    /// in hits[0], else an environment hit in hits[0].
    /// </summary>
    private static bool CastRay(ref TargetRay ray, ref TargetQuery query, bool checkShields, HitPoint[] hits, out int hitCount, bool ignoreAllies)
    {
        hitCount = 0;

        bool found = false;

        // The ghost layer is added to ActiveMask so that shield-type colliders are seen.
        bool hitForward = Physics.Raycast(ray.Origin, ray.Direction, out var rayHit, ray.MaxDistance, ActiveMask | (1 << LayerMasks.GhostLayerIndex));

        bool hitBackward = false;

        if (checkShields)
        {
            // A reverse cast from the hit point back to the origin, on the ghost layer alone,
            // finds a shield the forward cast can miss. For example, Unity raycasts skip colliders
            // that contain their origin. A shield found this way replaces the forward hit.
            if (hitForward)
            {
                hitBackward = Physics.Raycast(rayHit.point, -ray.Direction, out var shieldHit, Vector3.Distance(ray.Origin, rayHit.point), 1 << LayerMasks.GhostLayerIndex);

                if (hitBackward)
                {
                    var shieldType = LayerTargetMapper.GetTargetType(shieldHit.collider.gameObject.layer);

                    if (shieldType == Simulation.Hardware.Weapons.TargetType.FusionShield)
                    {
                        rayHit = shieldHit;
                    }
                }
            }
            else
            {
                // With no forward hit, a full-length cast from the far end back toward the origin
                // is kept only if its collider carries query.Tag.
                hitBackward = Physics.Raycast(ray.Origin + (ray.Direction * ray.MaxDistance), -ray.Direction, out rayHit, ray.MaxDistance, ActiveMask | (1 << LayerMasks.GhostLayerIndex));

                if (hitBackward && rayHit.collider && rayHit.collider.tag != query.Tag)
                {
                    hitBackward = false;
                }
            }
        }

        if (hitForward || hitBackward)
        {
            var targetType = LayerTargetMapper.GetTargetType(rayHit.collider.gameObject.layer);

            // Entered when shields are not checked, or when the hit is a foreign-tagged shield and
            // shields are not skipped.
            if (!checkShields || (checkShields && targetType == Simulation.Hardware.Weapons.TargetType.FusionShield && rayHit.collider.tag != query.Tag && !query.SkipShields))
            {
                if (checkShields)
                {
                    // Steps past foreign shields by restarting each cast 0.1 units beyond the last
                    // hit point. The loop stops at the first non-shield or own-tagged shield and
                    // keeps that hit in rayHit. The origin is restored afterwards.
                    var savedOrigin = ray.Origin;
                    ray.Origin = rayHit.point + (0.1f * ray.Direction);

                    while (hitForward = Physics.Raycast(ray.Origin, ray.Direction, out rayHit, ray.MaxDistance, ActiveMask | (1 << LayerMasks.GhostLayerIndex)))
                    {
                        targetType = LayerTargetMapper.GetTargetType(rayHit.collider.gameObject.layer);

                        if (targetType != Simulation.Hardware.Weapons.TargetType.FusionShield || rayHit.collider.tag == query.Tag)
                        {
                            ray.Origin = savedOrigin;

                            break;
                        }

                        ray.Origin = rayHit.point + (0.1f * ray.Direction);
                    }

                    ray.Origin = savedOrigin;
                }
                else
                {
                    // Direct mode recasts without the ghost layer, so ghost-layer colliders are
                    // not hit here.
                    hitForward = Physics.Raycast(ray.Origin, ray.Direction, out rayHit, ray.MaxDistance, ActiveMask);

                    if (hitForward)
                    {
                        targetType = LayerTargetMapper.GetTargetType(rayHit.collider.gameObject.layer);
                    }
                }
            }

            if (hitForward || hitBackward)
            {
                // Resolves the root object's id and maps it. It then compares that target's team
                // with the player team of query.Team.
                if (LayerTargetMapper.IsDamageable(targetType))
                {
                    var root = ObjectUtilities.GetRootObject(rayHit.transform);

                    var targetId = query.IdResolver.GetId(targetType, root);

                    var mappedId = query.IdMapper.GetValue(targetType, targetId);

                    bool sameTeam = query.TeamChecker.GetTeam(targetType, mappedId) == query.TeamChecker.GetTeam(Simulation.Hardware.Weapons.TargetType.Player, query.Team);

                    // With ignoreAllies set, same-team targets produce no hits and fall through to
                    // the environment cast.
                    if (!ignoreAllies || !sameTeam)
                    {
                        hitCount = ScanHitVoxels(ref ray, targetType, rayHit, ref query, targetId, hits);

                        // sameTeam is written to HitsAlly for players and to HitsAllyStructure for
                        // bases and towers.
                        for (int i = 0; i < hitCount; i++)
                        {
                            if (targetType == Simulation.Hardware.Weapons.TargetType.Player)
                            {
                                hits[i].HitsAlly = sameTeam;
                            }
                            else if (targetType == Simulation.Hardware.Weapons.TargetType.TeamBase || targetType == Simulation.Hardware.Weapons.TargetType.FusionTower)
                            {
                                hits[i].HitsAllyStructure = sameTeam;
                            }
                        }

                        found = hitCount > 0;
                    }
                }
                else if (checkShields && !found && targetType == Simulation.Hardware.Weapons.TargetType.FusionShield && rayHit.collider != null && rayHit.collider.tag == query.Tag)
                {
                    HitPoint hitPoint = hits[0];
                    hitPoint.point = rayHit.point;
                    hitPoint.normal = rayHit.normal;
                    hitPoint.targetType = Simulation.Hardware.Weapons.TargetType.FusionShield;
                    hits[0] = hitPoint;
                    found = true;
                }

                // Fallback when nothing was found above: cast again from the origin on
                // EnvironmentMask and report an Environment hit in slot 0.
                if (!found)
                {
                    hitForward = Physics.Raycast(ray.Origin, ray.Direction, out rayHit, ray.MaxDistance, EnvironmentMask);

                    if (hitForward)
                    {
                        HitPoint hitPoint = hits[0];
                        hitPoint.point = rayHit.point;
                        hitPoint.normal = rayHit.normal;
                        hitPoint.targetType = Simulation.Hardware.Weapons.TargetType.Environment;
                        hits[0] = hitPoint;
                        found = true;
                    }
                }
            }
        }

        return hitForward || hitBackward;
    }

    /// <summary>
    /// Casts once on layerMask and scans the hit machine's voxels. It sets HitsSelf on each scanned
    /// voxel and returns true if any voxel's mapped owner equals query.Team.
    /// </summary>
    private static bool ScanPlayers(ref TargetRay ray, ref TargetQuery query, HitPoint[] hits, int layerMask)
    {
        bool found = false;

        bool hitSomething = Physics.Raycast(ray.Origin, ray.Direction, out var rayHit, ray.MaxDistance, layerMask);

        if (hitSomething)
        {
            var root = ObjectUtilities.GetRootObject(rayHit.transform);

            var targetId = query.IdResolver.GetId(Simulation.Hardware.Weapons.TargetType.Player, root);

            var hitCount = ScanHitVoxels(ref ray, Simulation.Hardware.Weapons.TargetType.Player, rayHit, ref query, targetId, hits);

            for (int i = 0; i < hitCount; i++)
            {
                var ownerId = query.IdMapper.GetValue(Simulation.Hardware.Weapons.TargetType.Player, hits[i].targetId);

                found |= hits[i].HitsSelf = ownerId == query.Team;
            }
        }

        return found;
    }

    /// <summary>
    /// Fills hits in place and returns the count. Each hit gets the target id, a world position and
    /// the collider's surface normal.
    /// </summary>
    private static int ScanHitVoxels(ref TargetRay ray, Simulation.Hardware.Weapons.TargetType targetType, RaycastHit rayHit, ref TargetQuery query, int targetId, HitPoint[] hits)
    {
        var cubeWorld = query.ItemCatalog.Get(targetType, targetId);

        var body = rayHit.rigidbody;

        scanRequest.Configure(rayHit.point, body, ray.Origin, ray.Direction, ray.MaxDistance, cubeWorld, targetType, null);

        int hitCount = VoxelScanner.ScanVoxels(scanRequest, hits);

        // A pass-through collider with no voxels along the ray is scanned again, from the hit
        // point toward the rigidbody's world centre of mass.
        if (hitCount <= 0 && rayHit.collider.tag == PassThroughTag)
        {
            scanRequest.Configure(rayHit.point, body, rayHit.point, body.worldCenterOfMass - rayHit.point, ray.MaxDistance, cubeWorld, targetType, null);

            hitCount = VoxelScanner.ScanVoxels(scanRequest, hits);
        }

        if (hitCount > 0)
        {
            var bodyPosition = body.position;

            var bodyRotation = body.rotation;

            for (int i = 0; i < hitCount; i++)
            {
                var hit = hits[i];

                // Voxel grid coordinates become body-local positions. They are then placed in
                // world space by rotating them with the body's rotation and adding its position.
                var localPosition = GridConversion.ByteToWorldPosition(hit.kgl.Coordinates, targetType);

                var worldPosition = bodyPosition + (bodyRotation * localPosition);

                hit.targetId = targetId;
                hit.point = worldPosition;
                hit.normal = rayHit.normal;
                hit.targetType = targetType;
                hits[i] = hit;
            }
        }

        return hitCount;
    }

    internal struct TargetRay
    {
        public Vector3 Origin;
        public Vector3 Direction;
        public float MaxDistance;
    }

    internal struct TargetQuery
    {
        public TargetRegistry IdResolver;
        public TargetingService TeamChecker;
        public TargetLinkIndex IdMapper;
        public TargetHandlerRegistry ItemCatalog;
        public string Tag;
        public int Team;
        public bool SkipShields;

        /// <summary>
        /// Sets only the team, the shield-skip flag and the tag; the four service references must
        /// be assigned separately.
        /// </summary>
        public void Configure(int team, bool skipShields, string tag)
        {
            this.Team = team;
            this.SkipShields = skipShields;
            this.Tag = tag;
        }
    }
#pragma warning restore 0162    
}
