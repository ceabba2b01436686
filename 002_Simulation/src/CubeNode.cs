/*
 * Node type carrying one cube's CubeDataComponent for the entity system.
 */
using Svelto.ECS;

internal sealed class CubeNode : NodeWithID
{
    public CubeDataComponent cubeData;

    public CubeNode()
    {
    }
}
