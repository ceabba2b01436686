using Svelto.ES.Legacy;

internal interface IPitGameHandler : IComponent, IEditingHandler
{
    void __nd23e915efb1b0be0476491f8();
}
