/*
 * Plain mutable pair of a revision number and a cube type id.
 */
using Simulation;

internal sealed class CubeRecord
{
    public uint Revision;

    public CubeTypeID CubeType;
}
