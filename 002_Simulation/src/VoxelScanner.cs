/*
 * Walks a ray through a body's voxel grid and records the distinct live cells it passes, up to the
 * size of the caller's array. The muzzle point and direction are moved into the body's local space
 * and scaled to grid cells, then sampled in small fixed steps. ScanRequest carries the inputs;
 * Configure sets them all at once in a fixed argument order.
 */
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class VoxelScanner
{
    public static int ScanVoxels(ScanRequest request, HitPoint[] hits)
    {
        // The inverse rotation and the subtracted body position turn world values into the body's
        // local frame, so the walk works in grid terms whatever the body's pose.
        UnityEngine.Quaternion inverseRotation = UnityEngine.Quaternion.Inverse(request.GetBody().rotation);
        UnityEngine.Vector3 localMuzzle = inverseRotation * (request.GetMuzzlePosition() - request.GetBody().position);
        UnityEngine.Vector3 gridMuzzle = GridConversion.ScaleVectorByCellDensity(localMuzzle, request.GetTargetKind());
        UnityEngine.Vector3 localDirection = inverseRotation * request.GetDirection();
        // Remaining range is the request range less the muzzle-to-target distance, in cells; for
        // example 10 cells gives 10 / 0.4 = 25 steps. If the distance exceeds the range, this is
        // negative and the loop never runs, so the result is 0.
        float steps = GridConversion.ScaleByCellDensity(request.GetRange() - UnityEngine.Vector3.Distance(request.GetTargetPosition(), request.GetMuzzlePosition()), request.GetTargetKind());
        steps /= 0.4f;
        // Capped at 255 steps, so one scan takes at most 256 samples.
        steps = Mathf.Min(steps, 255f);
        UnityEngine.Vector3 stepVector = UnityEngine.Vector3.one;
        if (localDirection.sqrMagnitude > 1E-05f)
        {
            // Dividing by the largest absolute component makes the dominant axis move exactly one
            // cell; for example direction (0, 0, 2) becomes (0, 0, 1). A near-zero direction keeps
            // (1, 1, 1).
            stepVector = localDirection / Mathf.Max(Mathf.Max(Mathf.Abs(localDirection.x), Mathf.Abs(localDirection.y)), Mathf.Abs(localDirection.z));
        }
        // Sampling starts one whole step behind the muzzle, before the step is shrunk to 0.4
        // cells, so the cell holding the muzzle is not skipped.
        UnityEngine.Vector3 position = gridMuzzle - stepVector;
        stepVector *= 0.4f;
        Int3 cellCoordinates = Int3.zero;
        int step = 0;
        int count = 0;
        // The comparison is inclusive, so 25 steps means 26 samples; the walk also stops once
        // every slot in hits is used.
        while ((float)step <= steps && count < hits.Length)
        {
            cellCoordinates = new Int3(Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.y), Mathf.FloorToInt(position.z));
            // Clamping keeps lookups inside a 0–255 grid, so a sample outside the grid reads the
            // nearest edge cell.
            cellCoordinates.x = Mathf.Clamp(cellCoordinates.x, 0, 255);
            cellCoordinates.y = Mathf.Clamp(cellCoordinates.y, 0, 255);
            cellCoordinates.z = Mathf.Clamp(cellCoordinates.z, 0, 255);
            CubeCell cell = request.GetVoxelGrid().GetCubeEntry(cellCoordinates);
            if (cell != null)
            {
                if (!cell.GetBlock().IsDestroyed())
                {
                    // A cell whose block sits at the last recorded voxel is skipped, as are empty
                    // cells and destroyed blocks.
                    if (request.GetLastVoxel() == null || request.GetLastVoxel() != cell.GetBlock().position)
                    {
                        // Several 0.4-cell samples fall into the same cell, so a cell is recorded
                        // only if it differs from the hit just before it; only entries 0 to
                        // count−1 of hits are written.
                        if (count == 0 || hits[count - 1].kgl.Coordinates != (Byte3)cellCoordinates)
                        {
                            hits[count].kgl.Coordinates = (Byte3)cellCoordinates;
                            count++;
                        }
                    }
                }
            }
            position += stepVector;
            step++;
        }
        return count;
    }

    internal struct VoxelHit
    {
        public Byte3 Coordinates;
    }

    internal sealed class ScanRequest
    {
        private Vector3 muzzlePosition;

        private Vector3 targetPosition;

        private Vector3 direction;

        private float range;

        private CubeWorld voxelGrid;

        private Rigidbody body;

        private TargetType targetKind;

        private Byte3? lastVoxel;

        public ScanRequest()
        {
        }

        public void SetMuzzlePosition(Vector3 a)
        {
            this.muzzlePosition = a;
        }

        public Vector3 GetMuzzlePosition()
        {
            return this.muzzlePosition;
        }

        private void SetTargetPosition(Vector3 a)
        {
            this.targetPosition = a;
        }

        public Vector3 GetTargetPosition()
        {
            return this.targetPosition;
        }

        private void SetDirection(Vector3 a)
        {
            this.direction = a;
        }

        public Vector3 GetDirection()
        {
            return this.direction;
        }

        private void SetRange(float a)
        {
            this.range = a;
        }

        public float GetRange()
        {
            return this.range;
        }

        private void SetVoxelGrid(CubeWorld a)
        {
            this.voxelGrid = a;
        }

        public CubeWorld GetVoxelGrid()
        {
            return this.voxelGrid;
        }

        private void SetBody(Rigidbody a)
        {
            this.body = a;
        }

        public Rigidbody GetBody()
        {
            return this.body;
        }

        private void SetTargetKind(TargetType a)
        {
            this.targetKind = a;
        }

        public TargetType GetTargetKind()
        {
            return this.targetKind;
        }

        private void SetLastVoxel(Byte3? a)
        {
            this.lastVoxel = a;
        }

        public Byte3? GetLastVoxel()
        {
            return this.lastVoxel;
        }

        /// <summary>
        /// Argument order: a muzzle position, b body, c target position, d direction, e range, f
        /// voxel grid, g target kind, h last voxel (null when there is none to skip).
        /// </summary>
        public void Configure(Vector3 a, Rigidbody b, Vector3 c, Vector3 d, float e, CubeWorld f, TargetType g, Byte3? h)
        {
            this.SetMuzzlePosition(a);
            this.SetTargetPosition(c);
            this.SetDirection(d);
            this.SetRange(e);
            this.SetVoxelGrid(f);
            this.SetBody(b);
            this.SetTargetKind(g);
            this.SetLastVoxel(h);
        }
    }
}
