/*
 * Walks voxel grids along a ray with a three-dimensional Bresenham-style stepper that uses integer
 * error terms. TryGetGridHit turns a physics raycast hit into the hit body's local cell space and
 * marches the rest of the ray until it reaches an occupied cell. CollectCellsAlongRay marches from
 * a grid cell in a given direction and hands each distinct block it meets to AccumulateBlock.
 * AccumulateBlock draws block quantities against a shared budget and records what each block has
 * left. Both walks share the same stepping rules and end at the ray's end cell or after as many
 * dominant-axis steps as the grid is long on that axis.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class GridRayTracer
{
    /// <summary>
    /// Returns true with hitCorner set to the first occupied cell met past the hit point. With no
    /// parent rigidbody it sets shardIndex to -1, leaves zone alone and returns false. Otherwise
    /// shardIndex and zone are set before the walk, so callers receive them even when no cell is
    /// found.
    /// </summary>
    public static bool TryGetGridHit(RaycastHit hit, Vector3 rayOrigin, Vector3 rayDirection, float length, TargetHandlerRegistry handlers, TargetRegistry registry, TargetType targetType, Byte3? shift, ref Byte3 hitCorner, ref int shardIndex, ref CubeWorld zone)
    {
        var body = ObjectUtilities.FindParentRigidbody(hit.collider.transform);
        if (body == null)
        {
            shardIndex = -1;
            return false;
        }

        var xDirection = rayDirection.normalized;
        var root = ObjectUtilities.GetRootObject(body.transform);
        // The id is looked up for the root object, and the same id selects the zone from handlers
        // below.
        shardIndex = registry.GetId(TargetType.Player, root);
        var bodyRotation = Quaternion.Inverse(body.rotation);
        // Nudges the hit point 0.02 world units further along the ray so the start lands inside
        // the struck cell rather than on its surface, then moves it into the body's unrotated
        // local frame.
        var localPosition = bodyRotation * (xDirection * 0.02f + hit.point - body.position);
        var unclampedPosition = GridConversion.ScaleVectorByCellDensity(localPosition, targetType);
        var localDirection = bodyRotation * rayDirection.normalized;
        zone = handlers.Get(TargetType.Player, shardIndex);
        // Only the part of the ray left after the physics hit is marched, scaled to cell units
        // like the start point.
        var remainingDistance = GridConversion.ScaleByCellDensity(length - Vector3.Distance(rayOrigin, hit.point), targetType);
        var end = unclampedPosition + localDirection * remainingDistance;

        // Flooring maps fractional cell coordinates to cell indices; -0.3 floors to -1, not 0, so
        // cells on the negative side are indexed correctly.
        var startPosition = new Int3(Mathf.FloorToInt(unclampedPosition.x), Mathf.FloorToInt(unclampedPosition.y), Mathf.FloorToInt(unclampedPosition.z));
        var endPosition = new Int3(Mathf.FloorToInt(end.x), Mathf.FloorToInt(end.y), Mathf.FloorToInt(end.z));
        var direction = new Int3(endPosition.x - startPosition.x, endPosition.y - startPosition.y, endPosition.z - startPosition.z);
        var dx = Mathf.Abs(direction.x);
        var dy = Mathf.Abs(direction.y);
        var dz = Mathf.Abs(direction.z);
        // Doubled deltas keep the error terms whole numbers: each term starts at 2*minor - major,
        // gains 2*minor per dominant step and loses 2*major whenever its minor axis advances.
        var i2x = dx << 1;
        var i2y = dy << 1;
        var i2z = dz << 1;
        // step direction
        var stepX = direction.x >= 0 ? 1 : -1;
        var stepY = direction.y >= 0 ? 1 : -1;
        var stepZ = direction.z >= 0 ? 1 : -1;

        int xi, yi, zi;
        float ix, iy, iz;

        // Ties go to x first, then y; the last branch takes every case where z is strictly
        // largest, so exactly one branch runs.
        if (dx >= dy && dx >= dz)
        {
            // x is the dominant axis
            // all slopes are relatives to the dominant axis
            iy = i2y - dx;
            iz = i2z - dx;

            // Example: a delta of (4,2,0) gives i2x 8, i2y 4 and iy 0, visiting
            // (0,0),(1,0),(1,1),(2,1),(3,1),(3,2),(4,2) relative to the start. The loop runs dx+1
            // times but is also cut at the grid's x size, which counts steps, not positions.
            for (xi = 0; xi <= dx && xi < zone.GetGridSize().x; xi++)
            {
                var encode = zone.GetCubeEntry(startPosition);

                if (encode != null && encode.GetBlock() != null)
                {
                    hitCorner = encode.GetPosition();
                    return true;
                }

                // The cell reached by the minor-axis moves is tested before the dominant step, so
                // consecutive visited cells differ either on the minor axes alone or on the
                // dominant axis alone.
                var moved = false;

                if (iy > 0)
                {
                    startPosition.y += stepY;
                    iy -= i2x;
                    moved = true;
                }

                if (iz > 0)
                {
                    startPosition.z += stepZ;
                    iz -= i2x;
                    moved = true;
                }

                if (moved)
                {
                    encode = zone.GetCubeEntry(startPosition);
                    if (encode != null && encode.GetBlock() != null)
                    {
                        hitCorner = encode.GetPosition();
                        return true;
                    }
                }

                iy += i2y;
                iz += i2z;
                startPosition.x += stepX;
            }
        }
        else if (dy > dx && dy >= dz)
        {
            // y is the dominant axis
            ix = i2x - dy;
            iz = i2z - dy;

            for (yi = 0; yi <= dy && yi < zone.GetGridSize().y; yi++)
            {
                var encode = zone.GetCubeEntry(startPosition);

                if (encode != null && encode.GetBlock() != null)
                {
                    hitCorner = encode.GetPosition();
                    return true;
                }

                var moved = false;

                if (ix > 0)
                {
                    startPosition.x += stepX;
                    ix -= i2y;
                    moved = true;
                }

                if (iz > 0)
                {
                    startPosition.z += stepZ;
                    iz -= i2y;
                    moved = true;
                }

                if (moved)
                {
                    encode = zone.GetCubeEntry(startPosition);
                    if (encode != null && encode.GetBlock() != null)
                    {
                        hitCorner = encode.GetPosition();
                        return true;
                    }
                }

                ix += i2x;
                iz += i2z;
                startPosition.y += stepY;
            }
        }
        else if (dz > dx && dz > dy)
        {
            // z is the dominant axis
            ix = i2x - dz;
            iy = i2y - dz;

            for (zi = 0; zi <= dz && zi < zone.GetGridSize().z; zi++)
            {
                var encode = zone.GetCubeEntry(startPosition);

                if (encode != null && encode.GetBlock() != null)
                {
                    hitCorner = encode.GetPosition();
                    return true;
                }

                var moved = false;

                if (ix > 0)
                {
                    startPosition.x += stepX;
                    ix -= i2z;
                    moved = true;
                }

                if (iy > 0)
                {
                    startPosition.y += stepY;
                    iy -= i2z;
                    moved = true;
                }

                if (moved)
                {
                    encode = zone.GetCubeEntry(startPosition);

                    if (encode != null && encode.GetBlock() != null)
                    {
                        hitCorner = encode.GetPosition();
                        return true;
                    }
                }

                ix += i2x;
                iy += i2y;
                startPosition.z += stepZ;
            }
        }

        // Reached when the ray end or the grid-size cap comes first without any occupied cell.
        return false;
    }

    /// <summary>
    /// Walks from cell alignedPosition toward alignedPosition + direction * rayLength in grid
    /// coordinates. Each distinct block met goes into shardList once, so a block filling several
    /// cells on the path counts once. Blocks already in shardList on entry are skipped, and
    /// currentProcessed starts at zero on every call regardless of earlier entries.
    /// </summary>
    public static void CollectCellsAlongRay(Byte3 alignedPosition, CubeWorld zone, int maximumCount, Vector3 direction, float rayLength, ref Dictionary<Block, int> shardList)
    {
        // direction is used as given, so rayLength is in cells only when direction has unit
        // length.
        var endPosition = alignedPosition.ToVector3() + direction * rayLength;
        var startPosition = new Int3(alignedPosition.x, alignedPosition.y, alignedPosition.z);

        var byteThree = new Int3(Mathf.FloorToInt(endPosition.x), Mathf.FloorToInt(endPosition.y), Mathf.FloorToInt(endPosition.z));
        var diff = new Int3(byteThree.x - startPosition.x, byteThree.y - startPosition.y, byteThree.z - startPosition.z);

        var dx = Mathf.Abs(diff.x);
        var dy = Mathf.Abs(diff.y);
        var dz = Mathf.Abs(diff.z);
        var i2x = dx << 1;
        var i2y = dy << 1;
        var i2z = dz << 1;
        var xs = diff.x < 0 ? -1 : 1;
        var ys = diff.y < 0 ? -1 : 1;
        var zs = diff.z < 0 ? -1 : 1;

        var currentProcessed = 0;

        if (dx >= dy && dx >= dz)
        {
            var fy = i2y - dx;
            var fz = i2z - dx;

            var size = zone.GetGridSize();
            for (var xi = 0; xi <= dx && xi < size.x; xi++)
            {
                var encode = zone.GetCubeEntry(startPosition);

                // The ContainsKey test also keeps AccumulateBlock's Add from meeting a duplicate
                // key, which Dictionary.Add rejects with an exception.
                if (encode != null && encode.GetBlock() != null && !shardList.ContainsKey(encode.GetBlock()))
                {
                    AccumulateBlock(encode.GetBlock(), maximumCount, ref currentProcessed, ref shardList);
                    // The walk stops once the budget is exactly used up; with maximumCount 0 and a
                    // non-negative quantity, the first block is recorded with its full quantity
                    // and the walk ends.
                    if (currentProcessed == maximumCount)
                        return;
                }

                var moveZ = false;

                if (fy > 0)
                {
                    startPosition.y += ys;
                    fy -= i2x;
                    moveZ = true;
                }

                if (fz > 0)
                {
                    startPosition.z += zs;
                    fz -= i2x;
                    moveZ = true;
                }

                if (moveZ)
                {
                    encode = zone.GetCubeEntry(startPosition);
                    if (encode != null && encode.GetBlock() != null && !shardList.ContainsKey(encode.GetBlock()))
                    {
                        AccumulateBlock(encode.GetBlock(), maximumCount, ref currentProcessed, ref shardList);
                        if (currentProcessed == maximumCount)
                            return;
                    }
                }

                fy += i2y;
                fz += i2z;
                startPosition.x += xs;
            }
        }
        else if (dy > dx && dy >= dz)
        {
            var fx = i2x - dy;
            var fz = i2z - dy;

            var size = zone.GetGridSize();
            for (var yi = 0; yi <= dy && yi < size.y; yi++)
            {
                var encode = zone.GetCubeEntry(startPosition);

                if (encode != null && encode.GetBlock() != null && !shardList.ContainsKey(encode.GetBlock()))
                {
                    AccumulateBlock(encode.GetBlock(), maximumCount, ref currentProcessed, ref shardList);
                    if (currentProcessed == maximumCount)
                        return;
                }

                var moveZ = false;

                if (fx > 0)
                {
                    startPosition.x += xs;
                    fx -= i2y;
                    moveZ = true;
                }

                if (fz > 0)
                {
                    startPosition.z += zs;
                    fz -= i2y;
                    moveZ = true;
                }

                if (moveZ)
                {
                    encode = zone.GetCubeEntry(startPosition);

                    if (encode != null && encode.GetBlock() != null && !shardList.ContainsKey(encode.GetBlock()))
                    {
                        AccumulateBlock(encode.GetBlock(), maximumCount, ref currentProcessed, ref shardList);
                        if (currentProcessed == maximumCount)
                            return;
                    }
                }

                fx += i2x;
                fz += i2z;
                startPosition.y += ys;
            }
        }
        else if (dz > dx && dz > dy)
        {
            var fx = i2x - dz;
            var fy = i2y - dz;

            var size = zone.GetGridSize();
            for (var zi = 0; zi <= dz && zi < size.z; zi++)
            {
                var encode = zone.GetCubeEntry(startPosition);

                if (encode != null && encode.GetBlock() != null && !shardList.ContainsKey(encode.GetBlock()))
                {
                    AccumulateBlock(encode.GetBlock(), maximumCount, ref currentProcessed, ref shardList);
                    if (currentProcessed == maximumCount)
                        return;
                }

                var moveZ = false;

                if (fx > 0)
                {
                    startPosition.x += xs;
                    fx -= i2z;
                    moveZ = true;
                }

                if (fy > 0)
                {
                    startPosition.y += ys;
                    fy -= i2z;
                    moveZ = true;
                }

                if (moveZ)
                {
                    encode = zone.GetCubeEntry(startPosition);
                    if (encode != null && encode.GetBlock() != null)
                    {
                        if (!shardList.ContainsKey(encode.GetBlock()))
                        {
                            AccumulateBlock(encode.GetBlock(), maximumCount, ref currentProcessed, ref shardList);
                            if (currentProcessed == maximumCount)
                                return;
                        }
                    }
                }

                fx += i2x;
                fy += i2y;
                startPosition.z += zs;
            }
        }
    }

    /// <summary>
    /// Takes as much of the block's quantity as the budget still allows, adds that to
    /// currentProcessed, and stores the untaken rest as the block's value. Example: maximumCount
    /// 10, currentProcessed 7 and quantity 5 take 3, raise the count to 10 and store 2; quantity 2
    /// would take 2, raise it to 9 and store 0.
    /// </summary>
    static void AccumulateBlock(Block block, int maximumCount, ref int currentProcessed, ref Dictionary<Block, int> shardList)
    {
        var remainingQuantity = Mathf.Min(block.quantity, maximumCount - currentProcessed);
        currentProcessed = currentProcessed + remainingQuantity;
        shardList.Add(block, block.quantity - remainingQuantity);
    }
}
