using Fabric;
using UnityEngine;

/// <summary>
/// Hands the three Fabric group components to an injected IFrameworkDestructionHook. Bind runs when
/// Svelto injection completes and again in Start, and Unbind runs when the component is disabled.
/// </summary>
internal sealed class AudioVolumeSetter : MonoBehaviour, IInjectionListener
{
    public GroupComponent musicGroupComp;
    public GroupComponent afxGroupComp;
    public GroupComponent voiceOverComp;

    void IInjectionListener.OnDependenciesInjected()
    {
        // Bind can therefore run twice; every call is skipped while no hook is injected.
        if (_setVolumes != null)
            _setVolumes.Bind(musicGroupComp, afxGroupComp, voiceOverComp);
    }

    IFrameworkDestructionHook _setVolumes;
    [Svelto.IoC.Inject]
    internal IFrameworkDestructionHook setVolumes
    {
        private get { return _setVolumes; }
        set { _setVolumes = value; }
    }

    void Start()
    {
        if (_setVolumes != null)
            _setVolumes.Bind(musicGroupComp, afxGroupComp, voiceOverComp);
    }

    void OnDisable()
    {
        if (_setVolumes != null)
            _setVolumes.Unbind();
    }
}
