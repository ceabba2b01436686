/*
 * Battle chat view that starts in InBattle mode and requests clan info once the social service is
 * ready. When the view is ready it ensures a battle channel and a team battle channel, whose names
 * are built from _name and an id read from ClanService, and it removes both when the view is
 * destroyed.
 */
using System;

internal class TeamBattleViewBase : SocialChatBase, IInjectionListener
{
    private int _buildId;
    private string _name;
    private TargetingService mClanService;
    private SessionData mUserService;

    public TeamBattleViewBase() : base(false)
    {
        currentMode = ChatScreenMode.InBattle;
    }

    [Svelto.IoC.Inject]
    internal TargetingService ClanService
    {
        get { return mClanService; }
        set { mClanService = value; }
    }

    [Svelto.IoC.Inject]
    internal SessionData UserService
    {
        get { return mUserService; }
        set { mUserService = value; }
    }

    protected override bool ReadMinimizedPreference()
    {
        return false;
    }

    protected override void OnSocialReady()
    {
        base.OnSocialReady();

        RequestClanInfo(OnClanInfoReceived);
    }

    protected string BuildBattleName()
    {
        return ObfuscatedStrings.GetString(1517065607) + _name;
    }

    protected string BuildTeamBattleName()
    {
        // The team name extends the battle name with a separator string and _buildId, so the two
        // names always differ.
        return BuildBattleName() + ObfuscatedStrings.GetString(1517134559) + _buildId;
    }

    protected ChatChannel FindBattleChannel()
    {
        foreach (ChatChannel channel in ChannelRegistry)
        {
            if (channel.GetColourKey() == ChatColourKey.Battle)
            {
                return channel;
            }
        }
        // Throws when no registered channel has the Battle colour key; otherwise the first match
        // wins.
        throw new Exception(ObfuscatedStrings.GetString(1517134546));
    }

    protected ChatChannel FindBattleTeamChannel()
    {
        foreach (ChatChannel channel in ChannelRegistry)
        {
            if (channel.GetColourKey() == ChatColourKey.BattleTeam)
            {
                return channel;
            }
        }
        throw new Exception(ObfuscatedStrings.GetString(1517134513));
    }

    internal override void OnChannelRemoved(ChatChannel channel)
    {
        SetClanEmblemVisibility(channel);
        base.OnChannelRemoved(channel);
    }

    private static void SetClanEmblemVisibility(ChatChannel channel)
    {
        // Mutes a removed channel only when its key is custom, public or clan; other keys are left
        // alone.
        if (channel.GetColourKey() == ChatColourKey.Custom || channel.GetColourKey() == ChatColourKey.Public || channel.GetColourKey() == ChatColourKey.Clan)
        {
            channel.SetMuted(true);
        }
    }

    public override void OnViewReady()
    {
        _buildId = ClanService.aans();
        EnsureChannel(BuildBattleName(), ChatColourKey.Battle, null);
        EnsureChannel(BuildTeamBattleName(), ChatColourKey.BattleTeam, null);
    }

    public override void OnViewDestroyed()
    {
        // The names are rebuilt here, so they match the ones OnViewReady used only if _name and
        // _buildId are unchanged since then.
        RemoveChannel(BuildBattleName(), ChatColourKey.Battle);
        RemoveChannel(BuildTeamBattleName(), ChatColourKey.BattleTeam);
    }
}
