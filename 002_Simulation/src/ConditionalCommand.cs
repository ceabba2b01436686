/*
 * Command that, when executed, turns collection on or off in the injected
 * DefendTheBaseBonusController, depending on the FlagMessage passed to Inject.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class ConditionalCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    FlagMessage _message;
    DefendTheBaseBonusController _branch;

    [Inject]
    internal DefendTheBaseBonusController Branch { get { return _branch; } private set { _branch = value; } }

    public ICommand Inject(object message)
    {
        // A message that is not a FlagMessage leaves _message null, so Execute needs a FlagMessage
        // to have been injected first.
        _message = message as FlagMessage;
        return this;
    }

    public void Execute()
    {
        if (_message.IsEnabled())
        {
            Branch.EnableCollection();
        }
        else
        {
            Branch.DisableCollection();
        }
    }
}
