/// <summary>
/// For each PlayerNode4 added, this engine subscribes to the toggled event of the node's Position
/// component. When that event fires, it looks the node up by id and deactivates the GameObject of
/// its Health component. Remove unsubscribes with a newly built delegate of the same method and
/// target, which compares equal to the one added. nodesDB must be set before any event fires,
/// because the handler queries it.
/// </summary>
internal sealed class NodeDeactivationEngine : Svelto.ECS.SingleNodeEngine<PlayerNode4>, Svelto.ECS.IEngine, Svelto.ECS.IQueryableNodeEngine
{
    public NodeDeactivationEngine()
    {
    }

    public Svelto.ECS.IEngineNodeDB GetNodesDatabase()
    {
        return nodesDatabase;
    }

    public Svelto.ECS.IEngineNodeDB nodesDB
    {
        set
        {
            nodesDatabase = value;
        }
    }

    protected override void Add(PlayerNode4 node)
    {
        node.Position.GetOnToggled().subscribers += new System.Action<AmmoComponent, int>(OnAmmoDepleted);
    }

    protected override void Remove(PlayerNode4 node)
    {
        node.Position.GetOnToggled().subscribers -= new System.Action<AmmoComponent, int>(OnAmmoDepleted);
    }

    private void OnAmmoDepleted(AmmoComponent ammo, int nodeId)
    {
        PlayerNode4 node = GetNodesDatabase().QueryNode<PlayerNode4>(nodeId);
        // Deactivating only an active object avoids a redundant SetActive call when the event
        // fires more than once.
        if (((UnityEngine.Component)node.Health.T).gameObject.activeInHierarchy)
        {
            ((UnityEngine.Component)node.Health.T).gameObject.SetActive(false);
        }
    }

    private Svelto.ECS.IEngineNodeDB nodesDatabase;
}
