using Svelto.ES.Legacy;

internal interface INormalGameHandler : IComponent, IEditingHandler
{
    void __n820701200139249aa257af5d();
}
