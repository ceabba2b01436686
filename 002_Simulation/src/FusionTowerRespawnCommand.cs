using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.IoC;

sealed class FusionTowerRespawnCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private IntPairSerializable RespawnInstructions;

    [Inject] public TutorialEventHub RequestQueue { private get; set; }
    [Inject] public PlayerRadarPresenter VisualController { private get; set; }
    [Inject] public PlayerTeamService CubeIdProvider { private get; set; }

    public ICommand Inject(object argument)
    {
        RespawnInstructions = argument as IntPairSerializable;
        return this;
    }

    public void Execute()
    {
        int index = RespawnInstructions.GetFirstValue();
        int towerId = RespawnInstructions.GetSecondValue();
        bool thisCoreIsTheNucleus = (long)CubeIdProvider.GetTeamId() == towerId;
        if (towerId != -1)
        {
            VisualController.SetTowerTeam(thisCoreIsTheNucleus, index);
        }
        RequestQueue.RaiseRewardClaimed(new ShotRequest(index, towerId, thisCoreIsTheNucleus, TargetType.FusionTower, null, null));
    }
}
