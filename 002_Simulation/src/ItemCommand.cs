/*
 * Command that receives request data through Inject and, on Execute, asks the injected effect
 * manager to play the effect index that data carries.
 */
using Svelto.Command;
using Svelto.IoC;

sealed class ItemCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    AlignmentEffectData _effectData;
    AlignmentRectifierEffectManager _itemService;

    [Inject] public AlignmentRectifierEffectManager ItemService { private get { return _itemService; } set { _itemService = value; } }

    public ICommand Inject(object request)
    {
        // A request of any other type leaves the data null, so Inject must be given
        // AlignmentEffectData before Execute runs.
        _effectData = request as AlignmentEffectData;
        return this;
    }

    public void Execute()
    {
        ItemService.PlayEffect(_effectData.effectIndex);
    }
}
