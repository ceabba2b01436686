/*
 * Declares three sealed node classes that only hold public component fields; SpawnNode extends
 * PlayerNode5 and the other two extend NodeWithID.
 */
using Svelto.ECS;

internal sealed class SpawnNode : PlayerNode5
{
    public ISpawnPointComponent spawnPointComponent;
    public ISpawnStateComponent spawnStateComponent;
    public FireSource FireComponent;
}

internal sealed class PlayerNode4 : NodeWithID
{
    public AmmoComponent   Position;
    public HealthComponent Health;
}

internal sealed class MinimapNode : NodeWithID
{
    public MinimapRendererComponent Renderer;
    public CombatEntity             Entity;
}
