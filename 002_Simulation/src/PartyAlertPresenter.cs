/*
 * Turns party roster changes into an alert bar state and plays repeating alert sounds. Each roster
 * update is reduced to one PartyAlertState, and the bar is redrawn only when that state or the
 * language changes. A per-frame coroutine posts a sound every m_flashTime seconds while the state
 * calls for flashing or an invite request is pending. Initialization starts the coroutine and the
 * subscriptions; destruction sets _destruct to end the loop and disposes the model.
 */
using System;
using System.Collections;
using Authentication;
using Mothership;
using Svelto.Context;
using Svelto.Tasks;

internal sealed class PartyAlertPresenter : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization
{
    [Svelto.IoC.Inject]
    internal ClanQueryService PartyDataProvider { private get; set; }

    /// <summary>
    /// Set by an incoming invite and cleared by a Placeholder event. While it is set, the loop
    /// plays the pending-request sound instead of the countdown sound.
    /// </summary>
    private bool _isRequestTimer;
    private bool _shouldFlash;
    private bool _destruct;
    /// <summary>
    /// Starts at DateTime.MinValue, so the first tick after flashing begins plays at once unless
    /// _onPartyOptionsChanged has reset it.
    /// </summary>
    private DateTime _lastFlashTime;
    /// <summary>
    /// The last state computed from the roster. It is recorded even when no view is set, so a view
    /// attached later shows nothing until the state changes or localization fires.
    /// </summary>
    private PartyAlertState _segment;
    private BrawlModel _partyModel;
    private PartyAlertBarView _partyAlertBarView;
    /// <summary>
    /// Interval in seconds between alert sounds; 1 by default and changed through
    /// SetAlertIntervalSeconds.
    /// </summary>
    private double m_flashTime = 1d;

    public void OnFrameworkInitialized()
    {
        TaskRunner.Instance.Run(new Func<IEnumerator>(_flashPartyBarAboveTimerIE));
        _partyModel = PartyDataProvider.CreateState();
        _partyModel.Subscribe<LoadoutChangedEvent, SquadRoster>(_onPartyOptionsChanged, null);
        // Invites are routed through OnPartyEvent as a PartyRequestOpenedEvent, which turns the
        // request timer on.
        _partyModel.Subscribe<IPlatoonInviteListener, NamedPosition>(invite => OnPartyEvent(new PartyRequestOpenedEvent(invite.Name, invite.Position)), null);
        Localization.onLocalize += localizationChanged;
    }

    public void OnFrameworkDestroyed()
    {
        _destruct = true;
        if (_partyModel != null)
        {
            _partyModel.Dispose();
            _partyModel = null;
        }
        Localization.onLocalize -= localizationChanged;
    }

    public void SetAlertBar(PartyAlertBarView view)
    {
        _partyAlertBarView = view;
    }

    public void ClearAlertBar()
    {
        _partyAlertBarView = null;
    }

    public void SetAlertIntervalSeconds(float time)
    {
        m_flashTime = time;
    }

    public void OnPartyEvent(object obj)
    {
        if (obj is PartyRequestOpenedEvent)
        {
            _isRequestTimer = true;
        }
        else if (obj is Placeholder)
        {
            _isRequestTimer = false;
            // Stops the pending sound at once; the loop itself only stops posting new ones.
            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.GUI_Party_Request_Pending), Fabric.EventAction.StopSound);
        }
    }

    private void _changeState(PartyAlertState newSegment)
    {
        if (_partyAlertBarView == null)
        {
            return;
        }
        switch (newSegment)
        {
            case PartyAlertState.Hidden:
                {
                    _partyAlertBarView.Hide();
                    break;
                }

            case PartyAlertState.ReadyForCountdown:
                {
                    _partyAlertBarView.SetStateGreen(StringTableBase<StringTable>.Instance.GetString("READY-FOR-COUNTDOWN").ToUpper());
                    break;
                }

            case PartyAlertState.MembersNotReady:
                {
                    _partyAlertBarView.SetStateRed(StringTableBase<StringTable>.Instance.GetString("MEMBERS-NOT-READY").ToUpper());
                    break;
                }

            case PartyAlertState.MoreInQueue:
                {
                    _partyAlertBarView.SetStateGreen(StringTableBase<StringTable>.Instance.GetString("MORE-IN-QUEUE").ToUpper());
                    break;
                }

            case PartyAlertState.InviteAcceptedNoCountdown:
                {
                    // Places the localized INVITE and IN-PROGRESS strings around the literal
                    // PROGRESS-SYMBOL text, separated by spaces.
                    _partyAlertBarView.SetStateRed(string.Format("{0} {1} {2}", StringTableBase<StringTable>.Instance.GetString("INVITE").ToUpper(), "PROGRESS-SYMBOL", StringTableBase<StringTable>.Instance.GetString("IN-PROGRESS").ToUpper()));
                    break;
                }

            case PartyAlertState.InviteAcceptedReadyForCountdown:
                {
                    _partyAlertBarView.SetStateGreen(StringTableBase<StringTable>.Instance.GetString("IN-QUEUE-MORE-NEEDED").ToUpper());
                    break;
                }

            case PartyAlertState.InviteAcceptedMembersNotReady:
                {
                    _partyAlertBarView.SetStateGreen(StringTableBase<StringTable>.Instance.GetString("IN-QUEUE-NOT-READY").ToUpper());
                    break;
                }
        }
    }

    private IEnumerator _flashPartyBarAboveTimerIE()
    {
        double diffTime = 0;

        // Polls once per frame until OnFrameworkDestroyed sets _destruct.
        while (!_destruct)
        {
            if (_shouldFlash || _isRequestTimer)
            {
                var now = DateTime.UtcNow;
                diffTime = (now - _lastFlashTime).TotalSeconds;
                // Example: with m_flashTime at 1 and 1.2 s since the last sound, one sound plays
                // and the timer restarts; at 0.8 s nothing happens.
                if (diffTime > m_flashTime)
                {
                    if (_isRequestTimer)
                    {
                        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.GUI_Party_Request_Pending));
                    }
                    else
                    {
                        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.LobbyCountdownLoud));
                    }

                    _lastFlashTime = now;
                }
            }

            yield return null;
        }

        yield break;
    }

    private void _onPartyOptionsChanged(SquadRoster roster)
    {
        PartyAlertState state = PartyAlertState.Hidden;
        if (roster.IsGroup())
        {
            int inQueueCount = 0;
            int readyCount = 0;
            bool localPlayerInQueue = false;
            // An InQueue member counts as both queued and ready, a Ready member counts only as
            // ready, and any other state counts as neither.
            for (int i = 0; i < roster.Members().Length; i++)
            {
                if (roster.Members()[i].ReadyState == LobbyPlayer.PlayerReadyState.InQueue)
                {
                    // Compared with the logged-in username, ignoring case under the current
                    // culture.
                    if (roster.Members()[i].Name.Equals(User.Instance().Username, StringComparison.CurrentCultureIgnoreCase))
                    {
                        localPlayerInQueue = true;
                    }
                    readyCount++;
                    inQueueCount++;
                }
                else if (roster.Members()[i].ReadyState == LobbyPlayer.PlayerReadyState.Ready)
                {
                    readyCount++;
                }
            }

            if (localPlayerInQueue)
            {
                if (inQueueCount == roster.Members().Length)
                {
                    state = PartyAlertState.InviteAcceptedMembersNotReady;
                }
                else
                {
                    state = PartyAlertState.InviteAcceptedReadyForCountdown;
                }
            }
            else if (roster.CanEdit())
            {
                // Example for an editing member who is not queued: with 4 members and 3 queued, 3
                // == 4 - 1 gives InviteAcceptedNoCountdown, which flashes.
                if (inQueueCount == roster.Members().Length - 1)
                {
                    state = PartyAlertState.InviteAcceptedNoCountdown;
                }
                else if (readyCount > 1)
                {
                    state = PartyAlertState.MoreInQueue;
                }
                else
                {
                    state = PartyAlertState.Hidden;
                }
            }
            else if (inQueueCount > 0)
            {
                state = PartyAlertState.MembersNotReady;
            }
            else if (readyCount > 1)
            {
                state = PartyAlertState.ReadyForCountdown;
            }
            else
            {
                state = PartyAlertState.Hidden;
            }
        }

        bool wasFlashing = _shouldFlash;
        // Only InviteAcceptedNoCountdown and MembersNotReady flash. Every other state, including
        // Hidden for a non-group roster, silences the loop unless a request is pending.
        _shouldFlash = state == PartyAlertState.InviteAcceptedNoCountdown || state == PartyAlertState.MembersNotReady;
        if (_shouldFlash != wasFlashing)
        {
            // Restarting the timer on every switch delays the first sound after flashing starts by
            // one full interval.
            _lastFlashTime = DateTime.UtcNow;
        }

        if (_segment != state)
        {
            _changeState(state);
            _segment = state;
        }
    }

    private void localizationChanged()
    {
        // Redraws the current state so its text is fetched again in the new language.
        _changeState(_segment);
    }
}
