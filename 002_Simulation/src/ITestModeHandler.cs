using Svelto.ES.Legacy;

internal interface ITestModeHandler : IComponent, IEditingHandler
{
    void __n4f9f5e772c24fca8b9c696cb();
}
