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
