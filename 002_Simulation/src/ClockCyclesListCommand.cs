using System.Collections.Generic;
using Svelto.Command;
using Svelto.IoC;

sealed class ClockCyclesListCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    [Inject]
    public OverclockerService Service { private get; set; }

    public ICommand Inject(object obj)
    {
        m_data = obj as ClockCyclesPerPlayerData;
        return this;
    }

    public void Execute()
    {
        foreach (KeyValuePair<int, float> entry in m_data.GetClockCycles())
        {
            Service.UpdateProgress(entry.Key, entry.Value, true);
        }
    }

    ClockCyclesPerPlayerData m_data;
}
