internal sealed class BotControllers
{
    public GraphNode abve;
    public PhysicsProxyBuilder abvf;
    public ProximityTrigger abvg;

    public static void ConnectNodes(GraphNode from, GraphNode to, ConnectionPoint connectionPoint)
    {
        from.AddOutput(to, connectionPoint);
    }
}
