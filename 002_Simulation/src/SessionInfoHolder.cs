/*
 * Keeps a local copy of the player's clan id, pending clan id, role id and name, each updated by
 * listeners on three injected services. Listeners are attached once injection completes and
 * detached when the framework is destroyed. Between those two points the getters return whatever
 * the latest callback stored.
 */
using Svelto.Context;
using Svelto.IoC;

internal sealed class SessionInfoHolder : IWaitForFrameworkDestruction, IInjectionListener
{
    public SessionInfoHolder()            
    {
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // Runs only after injection, so all three services are set before any listener is
        // attached.
        ClanNameService.AddChangedListener(UpdatePendingClanId);
        RoleService.AddRoleListener(UpdateRoleId);
        ClanService.AddPlayerNameListener(UpdatePlayerName);
        // This notification carries no value, so RefreshClanId reads the current id back from the
        // service.
        ClanService.AddClanChangedListener(RefreshClanId);
        ClanService.AddClanIdListener(UpdateClanId);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // Detaches the same five methods attached above; delegates for the same method on the same
        // instance compare equal, so each removal matches its registration.
        RoleService.RemoveRoleListener(UpdateRoleId);
        ClanNameService.RemoveChangedListener(UpdatePendingClanId);
        ClanService.RemovePlayerNameListener(UpdatePlayerName);
        ClanService.RemoveClanChangedListener(RefreshClanId);
        ClanService.RemoveClanIdListener(UpdateClanId);
    }

    [Inject]
    internal GameStateService ClanNameService { private get; set; }

    [Inject]
    internal ProfileStore ClanService { private get; set; }

    [Inject]
    internal IConfigProvider RoleService { private get; set; }

    private void UpdateClanId(uint clanId)
    {
        _clanId = clanId;
    }

    /// <summary>
    /// The out-parameter getters and GetClanId read cached fields only and never query the
    /// services.
    /// </summary>
    public void GetRoleId(out uint roleId)
    {
        roleId = _roleId;
    }

    public void GetPendingClanId(out uint pendingClanId)
    {
        pendingClanId = _pendingClanId;
    }

    public void GetPlayerName(out string playerName)
    {
        playerName = _playerName;
    }

    public uint GetClanId()
    {
        return _clanId;
    }

    private void RefreshClanId()
    {
        _clanId = ClanService.GetClanId();
    }

    private void UpdatePendingClanId(uint pendingClanId)
    {
        _pendingClanId = pendingClanId;
    }

    private void UpdatePlayerName(string obj)
    {
        _playerName = obj;
    }

    private void UpdateRoleId(uint roleId)
    {
        _roleId = roleId;
    }

    /// <summary>
    /// uint.MaxValue means no value has arrived yet from the matching listener; the name starts as
    /// null.
    /// </summary>
    private uint _clanId = uint.MaxValue;
    private uint _pendingClanId = uint.MaxValue;
    private uint _roleId = uint.MaxValue;
    private string _playerName;
}
