/*
 * Command that applies the boolean values of a BoolPairMessage to the injected BoolArrayNotifier.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class RepositoryQueryCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    BoolPairMessage _message;
    BoolArrayNotifier _repository;

    [Inject]
    internal BoolArrayNotifier Repository
    {
        private get { return _repository; }
        set { _repository = value; }
    }

    public ICommand Inject(object message)
    {
        // A message of any other type becomes null here; returning this lets Execute be called
        // straight after.
        _message = message as BoolPairMessage;
        return this;
    }

    public void Execute()
    {
        Repository.ApplyValues(_message.values);
    }
}
