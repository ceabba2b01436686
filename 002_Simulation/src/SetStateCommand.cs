/*
 * Command that stores a bool through Inject and passes it to ConnectionMonitor.OnConnectionChanged
 * when Execute runs.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class SetStateCommand : ICommand, IInjectableCommand<bool>
{
    bool state;
    [Inject]
    internal ConnectionMonitor Store { private get; set; }

    public ICommand Inject(bool value)
    {
        state = value;
        return this;
    }

    public void Execute()
    {
        Store.OnConnectionChanged(state);
    }
}
