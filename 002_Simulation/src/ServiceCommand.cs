/*
 * Raises the started notification on the injected GameEventHub; Services must be injected before
 * Execute.
 */
using Svelto.Command;
using Svelto.IoC;

sealed class ServiceCommand : ICommand
{
    private GameEventHub m_sender;

    [Inject]
    public GameEventHub Services
    {
        private get { return m_sender; }
        set { m_sender = value; }
    }

    public void Execute()
    {
        Services.RaiseStarted();
    }
}
