internal interface IRouteHandler
{
    Block zja();

    void zjh();

    void zjm(Block block, CubeSpreader.SpreadContext context);
}
