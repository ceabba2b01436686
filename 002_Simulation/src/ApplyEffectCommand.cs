/*
 * Command that applies a received SpawnDataSerializable: Execute passes its aidp value to the
 * stats presenter's ApplyKillLimit, then raises the two-float notifier with acdu and acdv.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class ApplyEffectCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
    #region Propertied injections

    [Inject]
    public TeamDeathmatchStatsPresenter Registry { private get; set; }

    [Inject]
    public TwoFloatNotifier Notifier { private get; set; }

    #endregion

    public ICommand Inject(object command)
    {
        // Any argument that is not a SpawnDataSerializable leaves _command null, so a later
        // Execute throws.
        _command = command as SpawnDataSerializable;

        return this;
    }

    public void Execute()
    {
        Registry.ApplyKillLimit(_command.Data.aidp);

        Notifier.RaiseValuesChanged(_command.Data.acdu, _command.Data.acdv);
    }

    private SpawnDataSerializable _command;
}
