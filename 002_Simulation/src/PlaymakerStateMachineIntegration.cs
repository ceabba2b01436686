using HutongGames.PlayMaker;
using PlayMaker;
using Svelto.IoC;
using UnityEngine;

internal sealed class PlaymakerStateMachineIntegration : MonoBehaviour
{
    public PlayMakerFSMConfig config;

    [Inject]
    internal PlayMakerRequestRouter RequestRouter { private get; set; }

    [Inject]
    internal MessageDispatcher CommandDispatcher { private get; set; }

    [Inject]
    internal IFsmRegistry FsmRegistry { private get; set; }

    internal static GameObject Build(params PlayMakerCustomNodeBase[] steps)
    {
        GameObject stateMachine = new GameObject(typeof(PlayMakerFSM).Name);
        stateMachine.AddComponent<PlaymakerStateMachineIntegration>();
        PlayMakerFSM fsm = stateMachine.AddComponent<PlayMakerFSM>();
        for (int i = 0; i < steps.Length; i++)
        {
            FsmState state = fsm.Fsm.AddState(steps[i].GetType().Name).AddAction(steps[i]);
            if (i + 1 < steps.Length)
                state.AddTransition(FsmEvent.FinishedName, steps[i + 1].GetType().Name);
        }
        return stateMachine;
    }

    internal PlayMakerRequestRouter GetRequestsSetup()
    {
        return RequestRouter;
    }

    internal MessageDispatcher GetCommandsSetup()
    {
        return CommandDispatcher;
    }

    private void Start()
    {
        PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
        if (fsm != null && FsmRegistry != null)
        {
            FsmRegistry.Register(fsm, config);
        }
    }

    private void OnDestroy()
    {
        PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
        if (fsm != null && FsmRegistry != null)
        {
            FsmRegistry.Unregister(fsm);
        }
    }
}
