/*
 * Command that receives a BoolListData through Inject and, on Execute, passes its bools to the
 * injected GameTimerService's ProcessBatch.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class ExecuteActionCommand : ICommand, IInjectableCommand
{
    private BoolListData data;
    private GameTimerService actionService;
    
    [Inject]
    internal GameTimerService ActionService
    {
        private get
        {
            return actionService;
        }
        
        set
        {
            actionService = value;
        }
    }
    
    public ICommand Inject(object value)
    {
        // The as-cast leaves data null for any other type, and Execute then throws on GetBools.
        data = value as BoolListData;
        return this;
    }
    
    public void Execute()
    {
        ActionService.ProcessBatch(data.GetBools());
    }
}
