/*
 * Stores CubeWorld objects by target type and then by id, and creates the inner dictionary on
 * first registration. Register overwrites an existing id. Get throws KeyNotFoundException if the
 * type or the id is unknown. Unregister throws only for an unknown type.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;

internal sealed class TargetHandlerRegistry
{
    public TargetHandlerRegistry()
    {
        // Outer keys are compared with TargetTypeComparer.
        this.text2DTextStreams = new Dictionary<TargetType, Dictionary<int, CubeWorld>>(default(TargetTypeComparer));
    }

    public void Register(TargetType parameter, int id, CubeWorld tile)
    {
        if (!this.text2DTextStreams.ContainsKey(parameter))
            this.text2DTextStreams[parameter] = new Dictionary<int, CubeWorld>();
        this.text2DTextStreams[parameter][id] = tile;
    }

    public void Unregister(TargetType type, int id)
    {
        this.text2DTextStreams[type].Remove(id);
    }

    public CubeWorld Get(TargetType type, int id)
    {
        return this.text2DTextStreams[type][id];
    }

    public bool IsRegistered(TargetType type, int id)
    {
        Dictionary<int, CubeWorld> worlds;
        // Checks both levels without throwing.
        return this.text2DTextStreams.TryGetValue(type, out worlds) && worlds.ContainsKey(id);
    }

    private Dictionary<TargetType, Dictionary<int, CubeWorld>> text2DTextStreams;
}
