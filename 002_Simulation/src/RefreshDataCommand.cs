/*
 * Command that calls ConfirmDestruction on the injected CubeDamageHandler when executed; the
 * property must be injected first.
 */
using Svelto.Command;
using Svelto.IoC;


internal sealed class RefreshDataCommand:ICommand
{
    [Inject]
    internal CubeDamageHandler DataService
    {
        private get;
        set;
    }
    public void Execute()
    {
        DataService.ConfirmDestruction();
    }
}
