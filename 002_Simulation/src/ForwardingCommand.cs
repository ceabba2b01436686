/*
 * A command whose Execute only asks the injected CubeDamageHandler to request destruction, so the
 * handler must be injected first.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class ForwardingCommand : ICommand
{
    private CubeDamageHandler _service;

    [Inject]
    internal CubeDamageHandler Service
    {
        private get { return _service; }
        set { _service = value; }
    }

    public void Execute()
    {
        Service.RequestDestruction();
    }
}
