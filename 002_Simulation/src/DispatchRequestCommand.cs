/*
 * Command that forwards an injected PlacementMessage2 to the node registry as an index and data
 * pair.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class DispatchRequestCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    [Inject]
    public INodeRegistry CommandService { private get; set; }

    private PlacementMessage2 metadata;

    void ICommand.Execute()
    {
        CommandService.Dispatch(metadata.GetIndex(), metadata.GetData());
    }

    /// <summary>
    /// Inject must run before Execute. A value that is not a PlacementMessage2 leaves metadata
    /// null.
    /// </summary>
    public ICommand Inject(object value)
    {
        metadata = value as PlacementMessage2;
        return this;
    }
}
