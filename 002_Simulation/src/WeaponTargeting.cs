/*
 * Works out which blocks a shot damages and groups them by target. Resolve resets shared static
 * state and fires a fan of voxel-scan rays around the directly hit block. It then overlap-tests a
 * sphere at the shot origin, records the nearest point of each other target, and fires further
 * fans toward nearby players. Hit blocks go into per-type, per-id lists taken from a reusable
 * pool. Every call reuses the same static objects, so a returned TargetBuckets is valid only until
 * the next Resolve.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using UnityEngine;

internal static class WeaponTargeting
{
    /// <summary>
    /// spreadAngle is the tilt of the side rays away from the central direction, and rayCount is
    /// the number of side rays. radius is passed to the overlap sphere and to every voxel scan.
    /// </summary>
    internal struct ShotParams
    {
        public float spreadAngle;
        public int rayCount;
        public Vector3 origin;
        public Vector3 direction;
        public float radius;
    }

    /// <summary>
    /// offset runs from the shot origin to a point on a target; distanceSquared is its squared
    /// length, so distances are compared without a square root.
    /// </summary>
    internal struct TargetHit
    {
        public Vector3 offset;
        public float distanceSquared;
    }

    internal struct TargetContext
    {
        public TargetRegistry idLookup;
        public RigidbodyLocator rigidbodies;
        public TargetHandlerRegistry grids;
        internal TargetLinkIndex indexMap;
        internal TargetingService layerMap;
        internal int ignoredLayer;
    }

    internal sealed class TargetCandidates
    {
        public Dictionary<int, TargetHit> playerCandidates = new Dictionary<int, TargetHit>();
        public Dictionary<int, TargetHit> teamBaseCandidates = new Dictionary<int, TargetHit>();
        public Dictionary<int, TargetHit> fusionTowerCandidates = new Dictionary<int, TargetHit>();

        public void Clear()
        {
            playerCandidates.Clear();
            teamBaseCandidates.Clear();
            fusionTowerCandidates.Clear();
        }

        /// <summary>
        /// Keeps, for each id, the hit with the smallest distanceSquared: with 9 stored, a new 4
        /// replaces it and a new 16 does not. Types other than the three listed are ignored.
        /// </summary>
        public void Record(TargetType type, int id, ref TargetHit hit)
        {
            TargetHit playerHit,
                teamBaseHit,
                fusionTowerHit;
            switch (type)
            {
                case TargetType.Player:
                    if (!playerCandidates.TryGetValue(id, out playerHit) || playerHit.distanceSquared > hit.distanceSquared)
                    {
                        playerCandidates[id] = hit;
                    }

                    break;
                case TargetType.TeamBase:
                    if (!teamBaseCandidates.TryGetValue(id, out teamBaseHit) || teamBaseHit.distanceSquared > hit.distanceSquared)
                    {
                        teamBaseCandidates[id] = hit;
                    }

                    break;
                case TargetType.FusionTower:
                    if (!fusionTowerCandidates.TryGetValue(id, out fusionTowerHit) || fusionTowerHit.distanceSquared > hit.distanceSquared)
                    {
                        fusionTowerCandidates[id] = hit;
                    }

                    break;
            }
        }
    }

    internal sealed class TargetBuckets
    {
        public Dictionary<int, FasterList<Block>> playerBuckets = new Dictionary<int, FasterList<Block>>();
        public Dictionary<int, FasterList<Block>> teamBaseBuckets = new Dictionary<int, FasterList<Block>>();
        public Dictionary<int, FasterList<Block>> fusionTowerBuckets = new Dictionary<int, FasterList<Block>>();
        /// <summary>
        /// Ten lists of capacity ten are made up front; poolIndex counts how many have been handed
        /// out since the last Reset.
        /// </summary>
        FasterList<FasterList<Block>> listPool = new FasterList<FasterList<Block>>(10);
        int poolIndex;

        public TargetBuckets()
        {
            for (int i = 0; i < 10; ++i)
            {
                listPool.Add(new FasterList<Block>(10));
            }
        }

        /// <summary>
        /// Pooled lists are not cleared here; AcquireList clears each one when it hands it out
        /// again.
        /// </summary>
        public void Reset()
        {
            poolIndex = 0;
            playerBuckets.Clear();
            teamBaseBuckets.Clear();
            fusionTowerBuckets.Clear();
        }

        public void Add2(TargetType type, int id, Block block)
        {
            if (type == TargetType.TeamBase)
            {
                if (!teamBaseBuckets.ContainsKey(id))
                {
                    teamBaseBuckets[id] = AcquireList();
                }

                teamBaseBuckets[id].Add(block);
            }
            else if (type == TargetType.FusionTower)
            {
                if (!fusionTowerBuckets.ContainsKey(id))
                {
                    fusionTowerBuckets[id] = AcquireList();
                }

                fusionTowerBuckets[id].Add(block);
            }
            else if (type == TargetType.Player)
            {
                if (!playerBuckets.ContainsKey(id))
                {
                    playerBuckets[id] = AcquireList();
                }

                playerBuckets[id].Add(block);
            }
        }

        /// <summary>
        /// Reuses a pooled list after clearing it, or grows the pool once all lists are in use.
        /// Example: twelve distinct targets in one Resolve take the ten pooled lists plus two new
        /// ones, and after the next Reset all twelve are reused.
        /// </summary>
        FasterList<Block> AcquireList()
        {
            FasterList<Block> objects;
            if (poolIndex < listPool.Count)
            {
                objects = listPool[poolIndex++];
                objects.Clear();
                return objects;
            }

            objects = new FasterList<Block>(10);
            ++poolIndex;
            listPool.Add(objects);
            return objects;
        }
    }

    /// <summary>
    /// Chassis, vehicle, wheel and rotor layers, used as the filter for the overlap sphere.
    /// </summary>
    public static int targetLayerMask = 1 << LayerMasks.ChassisLayerIndex |
                                        1 << LayerMasks.VehicleLayerIndex |
                                        1 << LayerMasks.WheelLayerIndex |
                                        1 << LayerMasks.RotorLayerIndex;

    static VoxelScanner.ScanRequest scanRequest = new VoxelScanner.ScanRequest();
    /// <summary>
    /// Has one slot, so only the first hit of each voxel scan is read.
    /// </summary>
    static HitPoint[] hitBuffer = new HitPoint[1];
    static TargetCandidates candidates = new TargetCandidates();
    static TargetBuckets buckets = new TargetBuckets();

    public static TargetBuckets Resolve(ref ShotParams shot, ref TargetContext context, ref HitPoint hit)
    {
        buckets.Reset();
        candidates.Clear();

        // Blocks around the direct hit are gathered only when the hit is targetable and not
        // destroyed, protected or invalid; nearby targets are collected in either case.
        if (LayerTargetMapper.IsTargetable(hit.targetType) && !hit.isDestroyed && !hit.isProtected && !hit.isInvalid)
        {
            CubeWorld world = context.grids.Get(hit.targetType, hit.targetId);
            Byte3 gridPosition = hit.kgl.Coordinates;
            // A radius of 0 means a single-block hit: only the struck block is added, and the
            // nearby search is skipped.
            if (shot.radius == 0f)
            {
                AddHitBlock(hit.targetType, hit.targetId, world, gridPosition);
                return buckets;
            }

            Rigidbody rigidbody = context.rigidbodies.GetRigidbody(hit.targetType, hit.targetId);
            Vector3 position = GridConversion.GetWorldPositionFromBody(gridPosition, rigidbody, hit.targetType);
            // Rays start half a radius back along the shot direction from the hit block's world
            // position, so they sweep through the area around it.
            Vector3 center = position - shot.direction * shot.radius * 0.5f;
            FireRays(ref shot, ref context, ref hit, ref center);
        }

        CollectNearbyTargets(ref shot, ref context, ref hit);
        // Must follow CollectNearbyTargets, which fills the player candidates that this step fires
        // at.
        ScatterAroundPlayers(ref shot, ref context);
        return buckets;
    }

    private static void CollectNearbyTargets(ref ShotParams shot, ref TargetContext context, ref HitPoint hit)
    {
        Vector3 center = shot.origin;
        Collider[] colliders;
        int len = PhysicsQueries.OverlapSphere(ref center, shot.radius, targetLayerMask, out colliders);
        ProcessColliders(len, colliders, ref context, ref hit, ref shot);
    }

    private static void ScatterAroundPlayers(ref ShotParams shot, ref TargetContext context)
    {
        if (candidates.playerCandidates.Count > 0)
        {
            Vector3 center, normal;
            foreach (KeyValuePair<int, TargetHit> pair in candidates.playerCandidates)
            {
                int objectID = pair.Key;
                TargetHit data = pair.Value;
                HitPoint target = new HitPoint();
                target.targetId = objectID;
                target.targetType = TargetType.Player;
                center = shot.origin;
                normal = data.offset.normalized;
                // Overwrites shot.direction for each player, so the caller's ShotParams ends with
                // the direction to the last player processed.
                shot.direction = normal;
                float radiusSqr = shot.radius * shot.radius * 0.25f;
                // A player inside half the radius gets rays that start half a radius short of its
                // nearest point. Example: radius 4 gives radiusSqr 4; a player 1.5 away (2.25)
                // moves the start 0.5 behind the origin, away from the player.
                if (data.distanceSquared < radiusSqr)
                {
                    center += data.offset - normal * shot.radius * 0.5f;
                }

                FireRays(ref shot, ref context, ref target, ref center);
            }
        }
    }

    private static void ProcessColliders(int count, Collider[] colliders, ref TargetContext context, ref HitPoint hit, ref ShotParams shot)
    {
        Vector3 center = shot.origin;
        for (int i = 0; i < count; ++i)
        {
            Collider collider = colliders[i];
            Transform trans = collider.transform;
            TargetType tag = LayerTargetMapper.GetTargetType(trans.gameObject.layer);
            if (LayerTargetMapper.IsTargetable(tag))
            {
                GameObject go = ObjectUtilities.GetRootObject(trans);
                int key = context.idLookup.GetId(tag, go);
                // The directly hit target is skipped, so it never becomes a candidate and never
                // gets a second fan of rays.
                if (hit.targetType == tag && hit.targetId == key)
                {
                    continue;
                }

                // The target id maps to a link index and then to a layer; targets on the ignored
                // layer are skipped.
                int linkIndex = context.indexMap.GetValue(tag, key);
                int layer = context.layerMap.GetLayer(tag, linkIndex);
                if (layer == context.ignoredLayer)
                {
                    continue;
                }

                Vector3 offset = trans.position - center;
                // For a box collider, the offset points at the box's rotated centre instead of the
                // transform's origin.
                if (collider is BoxCollider)
                {
                    offset += trans.rotation * ((BoxCollider) collider).center;
                }

                TargetHit data;
                data = new TargetHit();
                data.offset = offset;
                data.distanceSquared = offset.sqrMagnitude;
                // Each collider can record two candidates, its own point and the first voxel hit
                // toward it, and Record keeps whichever is nearer. Several colliders of one root
                // object also merge into one entry.
                candidates.Record(tag, key, ref data);
                CubeWorld world = context.grids.Get(tag, key);
                Rigidbody body = context.rigidbodies.GetRigidbody(tag, key);
                scanRequest.Configure(center, body, center, offset.normalized, shot.radius, world, tag, null);
                int num = VoxelScanner.ScanVoxels(scanRequest, hitBuffer);
                if (num > 0)
                {
                    Byte3 gridPosition = hitBuffer[0].kgl.Coordinates;
                    Vector3 v = GridConversion.GetWorldPositionFromBody(gridPosition, context.rigidbodies.GetRigidbody(tag, key), tag);
                    data = new TargetHit();
                    data.offset = v - center;
                    data.distanceSquared = (v - center).sqrMagnitude;
                    candidates.Record(tag, key, ref data);
                }
            }
        }
    }

    private static void FireRays(ref ShotParams shot, ref TargetContext context, ref HitPoint hit, ref Vector3 center)
    {
        int index;
        Vector3 direction;
        float num;
        CubeWorld world = context.grids.Get(hit.targetType, hit.targetId);
        float num2;
        Rigidbody rigidbody = context.rigidbodies.GetRigidbody(hit.targetType, hit.targetId);
        direction = shot.direction;
        // Side rays are spread evenly around the central direction; with rayCount 4 they sit 90
        // degrees apart. num is a 30% jitter applied to both the tilt and the roll.
        num2 = 360f / shot.rayCount;
        num = shot.spreadAngle * 0.3f;
        // Index -1 is the unperturbed central ray, so even a rayCount of 0 scans once along
        // shot.direction.
        for (index = -1; index < shot.rayCount; ++index)
        {
            if (index >= 0)
            {
                // Example with spreadAngle 10 and rayCount 4: ray 1 is turned 7 to 13 degrees
                // about the Y axis, then rolled 87 to 93 degrees about shot.direction.
                float angle = UnityEngine.Random.Range(shot.spreadAngle - num, shot.spreadAngle + num);
                float angle2 = UnityEngine.Random.Range(index * num2 - num, index * num2 + num);
                Quaternion quaternion = Quaternion.Euler(0f, angle, 0f);
                direction = quaternion * shot.direction;
                Quaternion quaternion2 = Quaternion.AngleAxis(angle2, shot.direction);
                direction = quaternion2 * direction;
            }

            UnityEngine.Color black = UnityEngine.Color.black;
            // Debug line drawn at half the scan length and kept for three seconds.
            UnityEngine.Debug.DrawLine(center, center + direction * shot.radius * 0.5f, black, 3f);
            scanRequest.Configure(center, rigidbody, center, direction, shot.radius, world, hit.targetType, null);
            int num3 = VoxelScanner.ScanVoxels(scanRequest, hitBuffer);
            if (num3 > 0)
            {
                AddHitBlock(hit.targetType, hit.targetId, world, hitBuffer[0].kgl.Coordinates);
            }
        }
    }

    private static void AddHitBlock(TargetType type, int id, CubeWorld world, Byte3 gridPosition)
    {
        Block block = world.GetCubeEntry(gridPosition).GetBlock();
        buckets.Add2(type, id, block);
    }
}
