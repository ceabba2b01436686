internal sealed class ChatEventBindings : BindingModuleBase, BindingModuleBase2, IBindingsProvider
{
    public ChatEventBindings()
    {
        this.AddBinding<CapturingCurrencyEvents, PlayerJoinedEventHandler>();
        this.AddBinding<IEventSubscriber, PlayerLeftEventHandler>();
    }
}
