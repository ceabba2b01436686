/*
 * Forwards a key binding's slot and value to the tutorial hub as a progress change.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class DispatchActionCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    [Inject]
    internal TutorialEventHub Service { private get; set; }

    public ICommand Inject(object data)
    {
        // Any other data type leaves m_Data null, and Execute would then throw.
        this.m_Data = data as KeyBindingData;
        return this;
    }

    public void Execute()
    {
        this.Service.RaiseProgressChanged(this.m_Data.Slot, this.m_Data.Value);
    }

    private KeyBindingData m_Data;
}
