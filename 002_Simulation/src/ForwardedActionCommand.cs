/*
 * Command that hands the four values of an injected PackedIntMessage, in order, to
 * GameTimerService.SetTimings when executed.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class ForwardedActionCommand : ICommand, IInjectableCommand<object>
{
    private PackedIntMessage _message;
    private GameTimerService _effectService;

    [Inject]
    internal GameTimerService EffectService
    {
        private get { return _effectService; }
        set { _effectService = value; }
    }

    public ICommand Inject(object dependency)
    {
        // Any other dependency type leaves _message null, and Execute would then throw.
        _message = dependency as PackedIntMessage;
        return this;
    }

    public void Execute()
    {
        EffectService.SetTimings(_message.FirstValue, _message.SecondValue, _message.ThirdValue, _message.FourthValue);
    }
}
