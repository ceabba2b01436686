using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.IoC;
using UnityEngine;

sealed class TeamBaseCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private TurretSyncMessage BaseInstructions;

    [Inject] public MachineModelLoader ModelLoader { private get; set; }
    [Inject] public TargetLinkIndex CubeRegistry { private get; set; }
    [Inject] public TargetHandlerRegistry2 ModelBinder { private get; set; }
    [Inject] public TargetRegistry NameBinder { private get; set; }
    [Inject] public RigidbodyLocator TargetBinder { private get; set; }
    [Inject] public ActiveTargetChecker StateSetter { private get; set; }
    [Inject] public TargetingService RangeBinder { private get; set; }
    [Inject] public TargetHandlerRegistry HealthBinder { private get; set; }
    [Inject] public PlayerRadarPresenter VisualController { private get; set; }
    [Inject] public TutorialEventHub RequestQueue { private get; set; }
    [Inject] public TeamColorizer Colorizer { private get; set; }
    [Inject] public PlayerTeamService TeamProvider { private get; set; }

    public ICommand Inject(object argument)
    {
        BaseInstructions = argument as TurretSyncMessage;
        return this;
    }

    public void Execute()
    {
        for (int index = 0; index < BaseInstructions.Positions.Length; index++)
        {
            OnInitializeBase(index);
        }
    }

    private void OnInitializeBase(int index)
    {
        MachineState teamBase = ModelLoader.GetModel(index);
        bool isMyBase = (long)TeamProvider.GetTeamId() == index;

        GameObject baseGO = teamBase.Root;
        baseGO.SetActive(true);
        baseGO.transform.position = BaseInstructions.Positions[index];
        baseGO.transform.rotation = BaseInstructions.Rotations[index];

        SetupTarget(teamBase, index);
        Colorizer.ApplyHighlight(!isMyBase, baseGO);
        VisualController.UpdateBasePosition(BaseInstructions.Positions[index], isMyBase);

        var setup = new WeaponTuning();
        setup.count = BaseInstructions.Sequence;
        setup.multiplier = BaseInstructions.Pitch;
        setup.scale = BaseInstructions.Yaw;
        setup.volume = BaseInstructions.Intensity;
        RequestQueue.RaiseRewardGranted(new ShotRequest(index, index, isMyBase, TargetType.TeamBase, teamBase, setup));
    }

    private void SetupTarget(MachineState teamBase, int index)
    {
        CubeRegistry.AddLink(TargetType.TeamBase, index, index);
        CubeRegistry.SetSecondaryValue(TargetType.TeamBase, index, index);
        ModelBinder.RegisterShotHandler(TargetType.TeamBase, index, teamBase.HealthState);
        NameBinder.Register(TargetType.TeamBase, index, teamBase.Root);
        TargetBinder.Register(TargetType.TeamBase, index, teamBase.Pieces[0].Rigidbody);
        HealthBinder.Register(TargetType.TeamBase, index, teamBase.AimState);
        StateSetter.Add(TargetType.TeamBase, index);
        RangeBinder.RegisterTarget(TargetType.TeamBase, index, index);
    }
}
