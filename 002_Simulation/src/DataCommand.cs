/*
 * Command that passes the injected data's count and value to OverclockerService.UpdateProgress
 * with false; Inject must receive a CountAndValueData before Execute runs.
 */
using Svelto.Command;
using Svelto.IoC;

sealed class DataCommand : ICommand, IInjectableCommand<object>
{
    [Inject]
    public OverclockerService Service { private get; set; }

    public ICommand Inject(object obj)
    {
        m_data = obj as CountAndValueData;

        return this;
    }

    public void Execute()
    {
        Service.UpdateProgress(m_data.GetCount(), m_data.GetValue(), false);
    }

    CountAndValueData m_data;
}
