/*
 * Groups several separate pieces of a game client. Ski audio averages recent forward speed to set
 * a looping sound's parameter. A Photon request parses a reward status reply and acts as its own
 * task. A league rewards presenter fetches a LeagueResult, turns it into a list of animation
 * steps, and plays them one at a time through screen callbacks. Around these are a logger that
 * sends Console output to rotating numbered files, a container installer, a loader that builds two
 * hidden machines from downloaded bytes, a generic breadth-first traversal, and a few small
 * helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Fabric;
using Simulation;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;
using OperationRequest = ExitGames.Client.Photon.OperationRequest;
using OperationResponse = ExitGames.Client.Photon.OperationResponse;


/// <summary>
/// Drives looping snow audio for a craft from its skis' physics state. It is built once with the
/// craft's rigidbody and skis, then polled through UpdateAudio.
/// </summary>
internal sealed class SkiAudioController
{
    private Rigidbody craftRigidbody;

    private Transform tform;

    private GameObject craft;

    private CubeSki[] skis;

    private GameObject snow;

    private bool grounded;

    /// <summary>
    /// Holds up to the eight most recent speed samples, one per UpdateAudio call, so the sound
    /// follows a moving average rather than jumping from frame to frame.
    /// </summary>
    private Queue<float> speeds = new Queue<float>();

    public SkiAudioController(Rigidbody rb, CubeSki[] skis)
    {
        // With no skis the constructor returns before assigning any field, so craftRigidbody stays
        // null and every later UpdateAudio call returns at once.
        if (skis.Length == 0)
        {
            return;
        }
        this.skis = skis;
        this.craftRigidbody = rb;
        this.tform = this.craftRigidbody.GetComponent<Transform>();
        this.craft = this.craftRigidbody.gameObject;
        this.snow = this.craft.GetComponentInChildren<MachineCenter>().gameObject;
        // The snow event is started once here; afterwards UpdateAudio only changes its parameter
        // and may post a second event.
        EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517144474), EventAction.PlaySound, null, this.snow);
    }

    /// <summary>
    /// deltaTime is not used: each call adds exactly one sample, whatever the frame length.
    /// </summary>
    public void UpdateAudio(float deltaTime)
    {
        if (this.craftRigidbody == null)
        {
            return;
        }
        bool anySkiInContact = this.AnySkiInContact();
        float speed;
        if (anySkiInContact)
        {
            // Only the absolute component of velocity along the craft's forward axis counts.
            // Backward sliding sounds the same as forward, and sideways drift adds nothing.
            speed = Mathf.Abs(Vector3.Dot(this.craftRigidbody.velocity, this.tform.forward));
        }
        else
        {
            // Zero samples are still queued while AnySkiInContact is false, so after contact
            // returns the average ramps up over the next eight calls instead of resuming at the
            // old speed.
            speed = 0f;
        }
        this.speeds.Enqueue(speed);
        // Each call adds one sample, so this trims the queue back to the newest eight.
        while (this.speeds.Count > 8)
        {
            this.speeds.Dequeue();
        }
        float intensity = 0f;
        if (anySkiInContact)
        {
            float total = 0f;
            foreach (float recordedSpeed in this.speeds)
            {
                total += recordedSpeed;
            }
            // Average speed divided by 10, clamped to 0..1. For example, eight samples summing to
            // 40 give 40 / 80 = 0.5, and any average of 10 or more gives 1. Count is at least 1
            // here because a sample was just enqueued.
            intensity = Mathf.Clamp01(total / (this.speeds.Count * 10f));
        }
        // Intensity is sent as 0 whenever no ski passes AnySkiInContact, even though the queue
        // still holds earlier nonzero speeds.
        EventManager.Instance.SetParameter(ObfuscatedStrings.GetString(1517144474), ObfuscatedStrings.GetString(1517140667), intensity, this.snow);
        // grounded only changes while AnySkiInContact is true. The second sound plays only on a
        // false-to-true change, and a true-to-false change just records the new state.
        if (anySkiInContact)
        {
            bool nowGrounded = this.AnySkiLanded();
            if (nowGrounded != this.grounded)
            {
                if (nowGrounded)
                {
                    EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517144457), EventAction.PlaySound, null, this.snow);
                }
                this.grounded = nowGrounded;
            }
        }
    }

    /// <summary>
    /// Returns true as soon as one ski's PhysicsState reports isPowered, and false if none does.
    /// </summary>
    private bool AnySkiInContact()
    {
        for (int i = 0; i < this.skis.Length; i++)
        {
            if (this.skis[i].PhysicsState.isPowered)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same early-exit scan using HasSteer. UpdateAudio only calls it after AnySkiInContact
    /// returned true.
    /// </summary>
    private bool AnySkiLanded()
    {
        for (int i = 0; i < this.skis.Length; i++)
        {
            if (this.skis[i].PhysicsState.HasSteer())
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// Overrides only GetAudioEventIndex with a fixed value; everything else comes from HitSoundPlayer.
/// </summary>
internal sealed class ErrorCodeProvider : HitSoundPlayer
{
    protected override int GetAudioEventIndex()
    {
        return 127;
    }
}

/// <summary>
/// Read-only snapshot of league and stars before and after, plus a rating change. The presenter
/// compares previous and current values to pick promotion, demotion or no-change paths, and
/// default(LeagueResult) gives zeros and false.
/// </summary>
internal struct LeagueResult
{
    public readonly uint PreviousLeague;

    public readonly uint PreviousStars;

    public readonly uint CurrentLeague;

    public readonly uint CurrentStars;

    public readonly bool HasPreviousResult;

    public readonly bool ShouldAnimate;

    public readonly double RatingChange;

    public LeagueResult(uint previousLeague, uint previousStars, uint currentLeague, uint currentStars, bool hasPreviousResult, bool shouldAnimate, double ratingChange)
    {
        this.PreviousLeague = previousLeague;
        this.PreviousStars = previousStars;
        this.CurrentLeague = currentLeague;
        this.CurrentStars = currentStars;
        this.HasPreviousResult = hasPreviousResult;
        this.ShouldAnimate = shouldAnimate;
        this.RatingChange = ratingChange;
    }
}

/// <summary>
/// Photon operation request with code 70 and an empty parameter dictionary, parsed into a
/// UserReviewStatus. It also serves as its own task, reporting done with progress 1 once a response
/// or an error arrives.
/// </summary>
internal sealed class LeagueRewardsRequest : ConnectionRequestBase<UserReviewStatus>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<UserReviewStatus>, ReviewStatusRequest
{
    /// <summary>
    /// Listeners receive true on both success and error, so the bool does not tell the two outcomes
    /// apart.
    /// </summary>
    private Action<bool> OnResult;

    private bool isWorkDone;

    private float progress;

    public LeagueRewardsRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517130194), 0)
    {
    }

    /// <summary>
    /// Synchronized locks on the instance while combining delegates, whereas OnComplete adds
    /// listeners without that lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private void AddBehaviourAction(Action<bool> _action)
    {
        this.OnResult += _action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    private void RemoveBehaviourAction(Action<bool> _action)
    {
        this.OnResult -= _action;
    }

    protected override byte GetOperationCode()
    {
        return 70;
    }

    /// <summary>
    /// Returns this so callers can register a callback and keep the task in one expression.
    /// </summary>
    public IAbstractTask OnComplete(Action<bool> action)
    {
        this.OnResult += action;
        return this;
    }

    public bool isDone
    {
        get
        {
            return this.isWorkDone;
        }
    }

    private void SetIsDone(bool value)
    {
        this.isWorkDone = value;
    }

    public float GetProgress()
    {
        return this.progress;
    }

    private void SetProgress(float value)
    {
        this.progress = value;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = this.GetOperationCode()
        };
    }

    protected override UserReviewStatus ParseResponse(OperationResponse response)
    {
        // Done and progress are set before any parameter is read, so isDone is already true even
        // if reading a key below throws.
        this.SetIsDone(true);
        this.SetProgress(1F);
        UserReviewStatus result;
        result = new UserReviewStatus();
        result.ubb = Convert.ToBoolean(response.Parameters[80]);
        // Keys 81 and 83 are read only when key 80 converts to true; otherwise ubc and ubd keep
        // their default values.
        if (result.ubb)
        {
            result.ubc = Convert.ToUInt32(response.Parameters[81]);
            result.ubd = Convert.ToUInt32(response.Parameters[83]);
        }
        if (null != this.OnResult)
        {
            this.OnResult(true);
        }
        return result;
    }

    /// <summary>
    /// Marks the task finished and notifies listeners before passing the exception to the base
    /// handler.
    /// </summary>
    protected override void OnError(Exception e)
    {
        this.SetIsDone(true);
        this.SetProgress(1F);
        if (null != this.OnResult)
        {
            this.OnResult(true);
        }
        base.OnError(e);
    }
}

/// <summary>
/// Handles all the work related to cycling in and out of the league rewards screen.
/// </summary>
internal sealed class LeagueRewardsPresenter : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization, Svelto.ES.Legacy.IComponent, IGuiScreenView
{
    /// <summary>
    /// Set through SetScreen and cleared on framework destruction. IsReadyToShow and IsActive check
    /// it for null, but Show, Hide and the animation callbacks use it directly.
    /// </summary>
    public LeagueRewardsScreen Screen;

    /// <summary>
    /// Becomes true only when the summary request succeeds. It goes back to false on a fault, so
    /// IsReadyToShow stays false after a failed fetch.
    /// </summary>
    private bool leagueRewardsInfoDone;

    /// <summary>
    /// Reset to false when the exit request starts and set to true when it answers, whether it
    /// succeeded or failed. Closing the screen waits on it.
    /// </summary>
    private bool setPreviousLeagueScoreDone;

    private LeagueResult leagueRewardsSummary;

    /// <summary>
    /// Position of the step currently playing in animationPaths; RunNextAnimation advances it from
    /// each step's completion callback.
    /// </summary>
    private int currentAnimationIndex;

    /// <summary>
    /// Rebuilt on every Show by SetAnimationPaths from the current leagueRewardsSummary.
    /// </summary>
    private List<LeagueRewardsPresenter.AnimationStep> animationPaths;

    private GameSessionState screenManager;

    private IServiceRequestFactory requestFactory;

    private PlayerLevelGate configStore;

    private LoadingIndicator playerPrefsStore;

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        // The summary is fetched as soon as the framework is up, so it can arrive before the
        // screen is asked to show.
        this.PrepareScreen();
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        this.Screen = null;
    }

    [Inject]
    public GameSessionState ScreenManager
    {
        private get
        {
            return this.screenManager;
        }
        set
        {
            this.screenManager = value;
        }
    }

    [Inject]
    public IServiceRequestFactory RequestFactory
    {
        private get
        {
            return this.requestFactory;
        }
        set
        {
            this.requestFactory = value;
        }
    }

    [Inject]
    internal PlayerLevelGate ConfigStore
    {
        private get
        {
            return this.configStore;
        }
        set
        {
            this.configStore = value;
        }
    }

    [Inject]
    internal LoadingIndicator PlayerPrefsStore
    {
        private get
        {
            return this.playerPrefsStore;
        }
        set
        {
            this.playerPrefsStore = value;
        }
    }

    public GuiScreens GetScreenType()
    {
        return GuiScreens.LeagueRewardsScreen;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.OffScreen;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.AnyKeyClear;
    }

    public bool IsFullScreen()
    {
        return true;
    }

    public bool HasBackground()
    {
        return false;
    }

    public void SetVisible(bool value)
    {
    }

    public bool IsOverlay()
    {
        return false;
    }

    public ScreenLayer GetLayer()
    {
        return ScreenLayer.Default;
    }

    public bool IsReadyToShow()
    {
        return null != this.Screen && this.leagueRewardsInfoDone;
    }

    public void SetScreen(LeagueRewardsScreen _leagueRewardsScreen)
    {
        this.Screen = _leagueRewardsScreen;
    }

    /// <summary>
    /// Clears readiness, then fetches the LeagueResult asynchronously through a factory-made
    /// request. Success stores it and marks it ready; failure goes to
    /// GetLeagueSummaryRequestFaultHandler.
    /// </summary>
    private void PrepareScreen()
    {
        this.leagueRewardsInfoDone = false;
        dua getLeagueSummaryRequest = this.RequestFactory.Create<dua>();
        getLeagueSummaryRequest.SetAnswer(new ServiceAnswer<LeagueResult>(delegate (LeagueResult result)
        {
            this.leagueRewardsSummary = result;
            this.leagueRewardsInfoDone = true;
        }, new Action<ServiceBehaviour>(this.GetLeagueSummaryRequestFaultHandler)));
        getLeagueSummaryRequest.Execute();
    }

    public bool ShouldAnimate()
    {
        // Until the request answers, this reads the default struct and so returns false.
        return this.leagueRewardsSummary.ShouldAnimate;
    }

    public void ShowScreen()
    {
        this.ScreenManager.OpenScreen(GuiScreens.LeagueRewardsScreen);
    }

    /// <summary>
    /// Steps must be built before StartAnimation reads animationPaths[0]. HideEverything runs
    /// before the first step plays.
    /// </summary>
    public ScreenOpenResult Show()
    {
        this.SetAnimationPaths();
        this.Screen.HideEverything();
        this.StartAnimation();
        return ScreenOpenResult.Completed;
    }

    /// <summary>
    /// Starts the server request and the exit animation together, then returns false; the screen
    /// closes in ExitAnimationDone. The transition is chosen by comparing leagues: previous 2 and
    /// current 3 gives Promotion.
    /// </summary>
    public bool Hide()
    {
        this.StartExitAnimation();
        if (this.leagueRewardsSummary.CurrentLeague > this.leagueRewardsSummary.PreviousLeague)
        {
            this.Screen.PlayExitAnimation(LeagueRewardsScreen.TransitionKind.Promotion, new Action(this.ExitAnimationDone));
        }
        else if (this.leagueRewardsSummary.CurrentLeague < this.leagueRewardsSummary.PreviousLeague)
        {
            this.Screen.PlayExitAnimation(LeagueRewardsScreen.TransitionKind.Demotion, new Action(this.ExitAnimationDone));
        }
        else
        {
            this.Screen.PlayExitAnimation(LeagueRewardsScreen.TransitionKind.NoChange, new Action(this.ExitAnimationDone));
        }
        return false;
    }

    public bool IsActive()
    {
        return null != this.Screen && this.Screen.IsActive();
    }

    /// <summary>
    /// Both answer paths set the flag to true, so a failed request cannot hold up closing; a
    /// failure also shows an error.
    /// </summary>
    private void StartExitAnimation()
    {
        this.setPreviousLeagueScoreDone = false;
        IRequestMarker5 setPreviousLeagueScoreRequest = this.RequestFactory.Create<IRequestMarker5>();
        setPreviousLeagueScoreRequest.SetAnswer(new ServiceAnswer<PhotonResult>(delegate (PhotonResult unused)
        {
            this.setPreviousLeagueScoreDone = true;
            Utility.Console.Log(ObfuscatedStrings.GetString(1517039800));
        }, delegate (ServiceBehaviour behaviour)
        {
            this.setPreviousLeagueScoreDone = true;
            ErrorReporter2.ShowError(behaviour);
        }));
        setPreviousLeagueScoreRequest.Execute();
    }

    /// <summary>
    /// Builds one Entry step, the previous league coming in, an out/in pair if the league changed,
    /// one step per star, then Trend. Entry's Index is cast directly to
    /// LeagueRewardsScreen.TransitionKind in RunAnimation, so 0, 1 and 2 must match that enum's
    /// values.
    /// </summary>
    private void SetAnimationPaths()
    {
        this.animationPaths = new List<LeagueRewardsPresenter.AnimationStep>();
        if (this.leagueRewardsSummary.CurrentLeague > this.leagueRewardsSummary.PreviousLeague)
        {
            this.animationPaths.Add(new LeagueRewardsPresenter.AnimationStep
            {
                Kind = LeagueRewardsPresenter.AnimationKind.Entry,
                Index = 0
            });
        }
        else if (this.leagueRewardsSummary.CurrentLeague < this.leagueRewardsSummary.PreviousLeague)
        {
            this.animationPaths.Add(new LeagueRewardsPresenter.AnimationStep
            {
                Kind = LeagueRewardsPresenter.AnimationKind.Entry,
                Index = 1
            });
        }
        else
        {
            this.animationPaths.Add(new LeagueRewardsPresenter.AnimationStep
            {
                Kind = LeagueRewardsPresenter.AnimationKind.Entry,
                Index = 2
            });
        }
        this.animationPaths.Add(new LeagueRewardsPresenter.AnimationStep
        {
            Kind = LeagueRewardsPresenter.AnimationKind.PreviousLeagueIn,
            Index = (int)this.leagueRewardsSummary.PreviousLeague
        });
        if (this.leagueRewardsSummary.CurrentLeague > this.leagueRewardsSummary.PreviousLeague)
        {
            this.animationPaths.Add(new LeagueRewardsPresenter.AnimationStep
            {
                Kind = LeagueRewardsPresenter.AnimationKind.PreviousLeagueOutGood,
                Index = (int)this.leagueRewardsSummary.PreviousLeague
            });
            this.animationPaths.Add(new LeagueRewardsPresenter.AnimationStep
            {
                Kind = LeagueRewardsPresenter.AnimationKind.NextLeagueInGood,
                Index = (int)this.leagueRewardsSummary.CurrentLeague
            });
        }
        if (this.leagueRewardsSummary.CurrentLeague < this.leagueRewardsSummary.PreviousLeague)
        {
            this.animationPaths.Add(new LeagueRewardsPresenter.AnimationStep
            {
                Kind = LeagueRewardsPresenter.AnimationKind.PreviousLeagueOutBad,
                Index = (int)this.leagueRewardsSummary.PreviousLeague
            });
            this.animationPaths.Add(new LeagueRewardsPresenter.AnimationStep
            {
                Kind = LeagueRewardsPresenter.AnimationKind.NextLeagueInBad,
                Index = (int)this.leagueRewardsSummary.CurrentLeague
            });
        }
        // After a league change, all current stars show as existing with no gain or loss. Within
        // the same league, previous stars show as existing and the difference is shown as gained
        // or lost. Example: previous 2, current 4 gives StarExisting 0, 1 then StarGained 2, 3.
        int loopCount = (int)this.leagueRewardsSummary.PreviousStars;
        int positiveLoopCountChange = 0;
        int negativeLoopCountChange = 0;
        if (this.leagueRewardsSummary.CurrentLeague != this.leagueRewardsSummary.PreviousLeague)
        {
            loopCount = (int)this.leagueRewardsSummary.CurrentStars;
        }
        else
        {
            if (this.leagueRewardsSummary.CurrentStars > this.leagueRewardsSummary.PreviousStars)
            {
                positiveLoopCountChange = (int)(this.leagueRewardsSummary.CurrentStars - this.leagueRewardsSummary.PreviousStars);
            }
            if (this.leagueRewardsSummary.CurrentStars < this.leagueRewardsSummary.PreviousStars)
            {
                negativeLoopCountChange = (int)(this.leagueRewardsSummary.PreviousStars - this.leagueRewardsSummary.CurrentStars);
            }
        }
        for (int i = 0; i < loopCount; i++)
        {
            this.animationPaths.Add(new LeagueRewardsPresenter.AnimationStep
            {
                Kind = LeagueRewardsPresenter.AnimationKind.StarExisting,
                Index = i
            });
        }
        // The range is empty when positiveLoopCountChange is 0.
        for (int j = loopCount; j < loopCount + positiveLoopCountChange; j++)
        {
            this.animationPaths.Add(new LeagueRewardsPresenter.AnimationStep
            {
                Kind = LeagueRewardsPresenter.AnimationKind.StarGained,
                Index = j
            });
        }
        // Lost stars count down from the highest existing slot. Example: previous 3, current 1
        // gives loopCount 3 and change 2, so StarLost plays for k = 2 then 1 (stopping when k
        // reaches 0). With a change of 0, the condition k > loopCount - 1 fails at once.
        for (int k = loopCount - 1; k > loopCount - negativeLoopCountChange - 1; k--)
        {
            this.animationPaths.Add(new LeagueRewardsPresenter.AnimationStep
            {
                Kind = LeagueRewardsPresenter.AnimationKind.StarLost,
                Index = k
            });
        }
        // Trend is always the final step.
        this.animationPaths.Add(new LeagueRewardsPresenter.AnimationStep
        {
            Kind = LeagueRewardsPresenter.AnimationKind.Trend,
            Index = 0
        });
    }

    /// <summary>
    /// Requires SetAnimationPaths to have run. The list always holds at least Entry,
    /// PreviousLeagueIn and Trend, so index 0 exists.
    /// </summary>
    public void StartAnimation()
    {
        this.currentAnimationIndex = 0;
        this.RunAnimation(this.animationPaths[0]);
    }

    /// <summary>
    /// Each screen call receives RunNextAnimation as its completion callback. Steps therefore play
    /// strictly one after another, paced by the screen rather than by a loop here.
    /// </summary>
    private void RunAnimation(LeagueRewardsPresenter.AnimationStep _animation)
    {
        switch (_animation.Kind)
        {
            case LeagueRewardsPresenter.AnimationKind.Entry:
                this.Screen.PlayEntryAnimation((LeagueRewardsScreen.TransitionKind)_animation.Index, new Action(this.RunNextAnimation));
                break;
            case LeagueRewardsPresenter.AnimationKind.PreviousLeagueIn:
                this.Screen.PlayAnimationPreviousLeagueIn(_animation.Index, new Action(this.RunNextAnimation));
                break;
            case LeagueRewardsPresenter.AnimationKind.PreviousLeagueOutGood:
                this.Screen.PlayAnimationPreviousLeagueOutGood(_animation.Index, new Action(this.RunNextAnimation));
                break;
            case LeagueRewardsPresenter.AnimationKind.PreviousLeagueOutBad:
                this.Screen.PlayAnimationPreviousLeagueOutBad(_animation.Index, new Action(this.RunNextAnimation));
                break;
            case LeagueRewardsPresenter.AnimationKind.NextLeagueInGood:
                this.Screen.PlayAnimationNextLeagueInGood(_animation.Index, new Action(this.RunNextAnimation));
                break;
            case LeagueRewardsPresenter.AnimationKind.NextLeagueInBad:
                this.Screen.PlayAnimationNextLeagueInBad(_animation.Index, new Action(this.RunNextAnimation));
                break;
            case LeagueRewardsPresenter.AnimationKind.StarExisting:
                this.Screen.PlayStarAnimation(_animation.Index, new Action(this.RunNextAnimation), LeagueRewardStar.StarAnimationState.Enter);
                break;
            case LeagueRewardsPresenter.AnimationKind.StarGained:
                this.Screen.PlayStarAnimation(_animation.Index, new Action(this.RunNextAnimation), LeagueRewardStar.StarAnimationState.Awarded);
                break;
            case LeagueRewardsPresenter.AnimationKind.StarLost:
                this.Screen.PlayStarAnimation(_animation.Index, new Action(this.RunNextAnimation), LeagueRewardStar.StarAnimationState.Lost);
                break;
            case LeagueRewardsPresenter.AnimationKind.Trend:
                // The rating change is narrowed from double to float for the screen. When this
                // last step completes, RunNextAnimation finds the index equal to Count and stops.
                this.Screen.showTrend((float)this.leagueRewardsSummary.RatingChange, new Action(this.RunNextAnimation));
                this.SetTrendText();
                break;
        }
    }

    /// <summary>
    /// A change smaller than about 1e-5 in magnitude counts as none. A positive change picks Big if
    /// the league or star count differs and Small otherwise; a negative one picks NBig or NSmall by
    /// the same test. For example, +12.5 with the same league and stars gives Small.
    /// </summary>
    private void SetTrendText()
    {
        if (Math.Abs(this.leagueRewardsSummary.RatingChange) < 9.99999974737875E-06)
        {
            this.Screen.SetTrendText(LeagueRewardsScreen.EloTrend.NoChange);
        }
        else if (this.leagueRewardsSummary.RatingChange > 0.0)
        {
            if (this.leagueRewardsSummary.PreviousLeague != this.leagueRewardsSummary.CurrentLeague || this.leagueRewardsSummary.PreviousStars != this.leagueRewardsSummary.CurrentStars)
            {
                this.Screen.SetTrendText(LeagueRewardsScreen.EloTrend.Big);
            }
            else
            {
                this.Screen.SetTrendText(LeagueRewardsScreen.EloTrend.Small);
            }
        }
        else if (this.leagueRewardsSummary.PreviousLeague != this.leagueRewardsSummary.CurrentLeague || this.leagueRewardsSummary.PreviousStars != this.leagueRewardsSummary.CurrentStars)
        {
            this.Screen.SetTrendText(LeagueRewardsScreen.EloTrend.NBig);
        }
        else
        {
            this.Screen.SetTrendText(LeagueRewardsScreen.EloTrend.NSmall);
        }
    }

    /// <summary>
    /// Stops after the last step without wrapping or resetting; replaying needs StartAnimation,
    /// which Show calls after rebuilding the list.
    /// </summary>
    private void RunNextAnimation()
    {
        this.currentAnimationIndex++;
        if (this.currentAnimationIndex == this.animationPaths.Count)
        {
            return;
        }
        this.RunAnimation(this.animationPaths[this.currentAnimationIndex]);
    }

    /// <summary>
    /// If the server call has already answered, the screen hides and closes at once. Otherwise a
    /// task waits for the flag behind a loading screen.
    /// </summary>
    private void ExitAnimationDone()
    {
        if (this.setPreviousLeagueScoreDone)
        {
            this.Screen.Hide();
            this.ScreenManager.CloseCurrentScreen(true);
            return;
        }
        TaskRunner.Instance.Run(this.WaitForSetPreviousScore());
    }

    /// <summary>
    /// Yields once per frame until the flag flips. The same string id is used to show and hide the
    /// loading screen, so the two calls pair up.
    /// </summary>
    private IEnumerator WaitForSetPreviousScore()
    {
        this.PlayerPrefsStore.ShowLoadingScreen(ObfuscatedStrings.GetString(1517039822), false);
        while (!this.setPreviousLeagueScoreDone)
        {
            yield return null;
        }
        this.PlayerPrefsStore.HideLoadingScreen(ObfuscatedStrings.GetString(1517039822));
        this.Screen.Hide();
        this.ScreenManager.CloseCurrentScreen(true);
    }

    /// <summary>
    /// Resetting to default keeps an earlier fetch's data from being reused after a failure.
    /// </summary>
    private void GetLeagueSummaryRequestFaultHandler(ServiceBehaviour behaviour)
    {
        this.leagueRewardsInfoDone = false;
        this.leagueRewardsSummary = default(LeagueResult);
        ErrorReporter2.ShowError(behaviour);
    }

    /// <summary>
    /// Each value has exactly one case in RunAnimation.
    /// </summary>
    internal enum AnimationKind
    {
        Entry,
        PreviousLeagueIn,
        PreviousLeagueOutGood,
        PreviousLeagueOutBad,
        NextLeagueInGood,
        NextLeagueInBad,
        StarExisting,
        StarGained,
        StarLost,
        Trend
    }

    /// <summary>
    /// Index means different things per kind: a transition kind for Entry, a league number for
    /// league steps, a star slot for star steps, and it is unused for Trend.
    /// </summary>
    internal struct AnimationStep
    {
        public LeagueRewardsPresenter.AnimationKind Kind;

        public int Index;
    }
}

/// <summary>
/// Redirects Console output to a numbered log file and restores the previous writer on Stop. Start
/// must run before Flush or Stop, because fileWriter is only created there.
/// </summary>
internal static class ConsoleLogger
{
    private static StreamWriter fileWriter;

    private static TextWriter originalOut;

    /// <summary>
    /// Default base path; ReadLogPathArgument replaces it with the argument that follows a specific
    /// command-line flag.
    /// </summary>
    private static string logPathBase = ObfuscatedStrings.GetString(1517079473);

    internal static void Start()
    {
        ReadLogPathArgument(ref logPathBase);
        RedirectOutput();
    }

    internal static void Stop()
    {
        fileWriter.Flush();
        fileWriter.Close();
        System.Console.SetOut(originalOut);
    }

    internal static void Flush()
    {
        fileWriter.Flush();
    }

    private static void RedirectOutput()
    {
        originalOut = System.Console.Out;
        fileWriter = File.CreateText(GetNextLogFilePath());
        System.Console.SetOut(fileWriter);
    }

    /// <summary>
    /// Takes the argument right after the first matching flag. If the flag is absent or is the last
    /// argument, path keeps its value.
    /// </summary>
    private static void ReadLogPathArgument(ref string path)
    {
        bool nextIsPath = false;
        string[] args = Environment.GetCommandLineArgs();
        for (int i = 0; i < args.Length; i++)
        {
            if (nextIsPath)
            {
                path = args[i];
                return;
            }
            if (args[i].CompareTo(ObfuscatedStrings.GetString(1517079457)) == 0)
            {
                nextIsPath = true;
            }
        }
    }

    /// <summary>
    /// Uses the first index from 0 to 10 that has no file, then deletes the file at the following
    /// index (10 wraps to 0). Example: files 0 to 4 exist, so file 5 is written and file 6 is
    /// deleted, leaving a free slot for the next start to find.
    /// </summary>
    private static string GetNextLogFilePath()
    {
        int index = 0;
        for (; index < 11; index++)
        {
            if (!File.Exists(GetLogFilePath(index)))
            {
                break;
            }
        }
        int nextIndex = (index + 1) % 11;
        string nextPath = GetLogFilePath(nextIndex);
        if (File.Exists(nextPath))
        {
            File.Delete(nextPath);
        }
        return GetLogFilePath(index);
    }

    private static string GetLogFilePath(int index)
    {
        // Path is the base, the index as text, and a suffix string, concatenated.
        return string.Concat(logPathBase, index, ObfuscatedStrings.GetString(1517079438));
    }
}

/// <summary>
/// Sets up the container for this game context. BindServices and BindExtraServices register types;
/// InjectEngines creates, injects and adds engines and components to the GUI engines root;
/// BuildManagers builds three GameObjects by name. BuildSingletons constructs two services that
/// BindServices bound to themselves, so it depends on those bindings.
/// </summary>
internal sealed class AppInstaller : GameInstallerBase
{
    protected override void BindServices()
    {
        // This binding uses an instance built here with GetRegistry(); the other AsSingle bindings
        // name a type instead of passing an instance.
        GetContainer().Bind<IGuiScreen>().AsSingle<PauseMenuComponent2>(new PauseMenuComponent2(GetRegistry()));
        GetContainer().Bind<ITargetEventListener>().AsSingle<TooltipNotifier>();
        GetContainer().BindSelf<TeamStatsPresenter>();
        GetContainer().BindSelf<InventoryService>();
        GetContainer().BindSelf<HealAssistBonusHandler>();
        GetContainer().Bind<CubeEditService>().AsSingle<BattleCubeEditService>();
        GetContainer().BindSelf<BattleStatsPresenter>();
        GetContainer().Bind<IStartupTask>().AsSingle<LobbyLoadingBootstrapper>();
        GetContainer().BindSelf<CharacterInputRelay>();
        GetContainer().BindSelf<CharacterInputComponent>();
        GetContainer().BindSelf<FloatEventSource>();
        GetContainer().BindSelf<PingBroadcaster>();
        GetContainer().BindSelf<PingEventSource>();
        GetContainer().BindSelf<SynchronizedGameObjectEvent>();
        GetContainer().BindSelf<TransformChangeEvent>();
        GetContainer().Bind<IOverclockLevelPresenter>().AsSingle<OverclockLevelPresenter>();
        GetContainer().Bind<SocialChatBase>().AsSingle<TeamBattleViewBase>();
    }

    protected override void BindExtraServices()
    {
        GetContainer().BindSelf<CubeDamageHandler>();
    }

    protected override void PostBindings()
    {
    }

    protected override void InjectEngines()
    {
        // Each engine is constructed, passed through Inject, then added to the GUI engines root.
        // MapPingController and MapPingIndicatorEngine are not added to tickables; the others here
        // are.
        MapPingController mapPingController = GetContainer().Inject<MapPingController>(new MapPingController());
        GetGuiEnginesRoot().AddEngine(mapPingController);
        ExpiringObjectsEngine expiringObjectsEngine = GetContainer().Inject<ExpiringObjectsEngine>(new ExpiringObjectsEngine());
        GetGuiEnginesRoot().AddEngine(expiringObjectsEngine);
        tickables.Add(expiringObjectsEngine);
        PingEngine pingEngine = GetContainer().Inject<PingEngine>(new PingEngine());
        GetGuiEnginesRoot().AddEngine(pingEngine);
        tickables.Add(pingEngine);
        MapPingIndicatorEngine mapPingIndicatorEngine = GetContainer().Inject<MapPingIndicatorEngine>(new MapPingIndicatorEngine());
        GetGuiEnginesRoot().AddEngine(mapPingIndicatorEngine);
        PingIndicatorEngine pingIndicatorEngine = GetContainer().Inject<PingIndicatorEngine>(new PingIndicatorEngine());
        GetGuiEnginesRoot().AddEngine(pingIndicatorEngine);
        tickables.Add(pingIndicatorEngine);
        MinimapPingController minimapPingController = GetContainer().Inject<MinimapPingController>(new MinimapPingController());
        GetGuiEnginesRoot().AddEngine(minimapPingController);
        tickables.Add(minimapPingController);
        PingWheelEngine pingWheelEngine = GetContainer().Inject<PingWheelEngine>(new PingWheelEngine());
        GetGuiEnginesRoot().AddEngine(pingWheelEngine);
        tickables.Add(pingWheelEngine);
        PingSelectorController pingSelectorController = GetContainer().Inject<PingSelectorController>(new PingSelectorController());
        GetGuiEnginesRoot().AddEngine(pingSelectorController);
        tickables.Add(pingSelectorController);
        // These are created by the container with Build and added as components rather than
        // engines; CharacterInputRelay was bound to itself in BindServices.
        CharacterInputRelay characterInputRelay = GetContainer().Build<CharacterInputRelay>();
        GetGuiEnginesRoot().AddComponent(characterInputRelay);
        GetGuiEnginesRoot().AddComponent(GetContainer().Inject(new PlayerMovementInputEventContext()));
        CooldownTimer cooldownTimer = GetContainer().Build<CooldownTimer>();
        GetGuiEnginesRoot().AddComponent(cooldownTimer);
    }

    protected override void BuildManagers()
    {
        gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030164));
        gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030150));
        gameObjectFactory.Build(ObfuscatedStrings.GetString(1517030126));
    }

    protected override void BuildSingletons()
    {
        GetContainer().Build<InventoryService>();
        GetContainer().Build<HealAssistBonusHandler>();
    }
}

/// <summary>
/// After framework initialization, requests one byte array and builds two machines from it over two
/// frames. They are kept inactive in a dictionary keyed 0 and 1, and then listeners are notified.
/// </summary>
internal sealed class MachineModelLoader : IWaitForFrameworkInitialization
{
    private Dictionary<int, MachineState> models;

    private Action onModelsLoaded;

    private PlayerSpawner machineFactory;

    private CubePrefabProvider modelCollection;

    private ConfigService modelRequestFactory;

    public MachineModelLoader()
    {
        this.models = new Dictionary<int, MachineState>();
        // Starting with an empty delegate lets onModelsLoaded be invoked without a null check,
        // even when no listener has been added or all have been removed.
        this.onModelsLoaded = delegate
        {
        };
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddLoadedListener(Action listener)
    {
        this.onModelsLoaded += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveLoadedListener(Action listener)
    {
        this.onModelsLoaded -= listener;
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        this.RequestModels();
    }

    [Inject]
    public PlayerSpawner MachineFactory
    {
        protected get
        {
            return this.machineFactory;
        }
        set
        {
            this.machineFactory = value;
        }
    }

    [Inject]
    public CubePrefabProvider ModelCollection
    {
        protected get
        {
            return this.modelCollection;
        }
        set
        {
            this.modelCollection = value;
        }
    }

    [Inject]
    public ConfigService ModelRequestFactory
    {
        private get
        {
            return this.modelRequestFactory;
        }
        set
        {
            this.modelRequestFactory = value;
        }
    }

    /// <summary>
    /// The dictionary indexer throws for an index not yet built, so callers should wait for the
    /// loaded notification.
    /// </summary>
    public MachineState GetModel(int index)
    {
        return this.models[index];
    }

    private void RequestModels()
    {
        bx request = ((IServiceRequestFactory)this.ModelRequestFactory).Create<bx>();
        // Only a success handler is passed, so listeners are notified only if the data arrives.
        request.SetAnswer(new ServiceAnswer<byte[]>(new Action<byte[]>(this.OnModelDataReceived)));
        request.Execute();
    }

    private void OnModelDataReceived(byte[] data)
    {
        TaskRunner.Instance.Run(this.LoadModels(data));
    }

    /// <summary>
    /// Yields one frame between the two builds to spread the work; listeners fire only after both
    /// models exist. Both models are built from the same byte array.
    /// </summary>
    private IEnumerator LoadModels(byte[] data)
    {
        for (int index = 0; index < 2; index++)
        {
            this.CreateModel(index, data);
            yield return null;
        }
        this.onModelsLoaded();
    }

    private void CreateModel(int index, byte[] data)
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517156536) + index);
        MachineState state = new MachineState();
        state.Machine = new MachineModel(data);
        // LastWeaponIndex takes the model's own index, 0 or 1.
        state.LastWeaponIndex = index;
        this.BuildMachine(index, state);
        // Root is assigned inside BuildMachine, so deactivation has to come after it.
        state.Root.SetActive(false);
        // Dictionary.Add throws on a duplicate key, so each index can be built only once per
        // loader.
        this.models.Add(index, state);
    }

    private void BuildMachine(int index, MachineState state)
    {
        BotControllers controllers;
        // The factory fills state by ref and returns controllers. The first piece's root becomes
        // the model root, health state comes from the controllers, and the root's name gets the
        // index appended.
        this.MachineFactory.puy(ref state, Vector3.zero, Quaternion.identity, out controllers);
        state.Root = state.Pieces[0].Root;
        state.HealthState = controllers.abvf;
        state.Root.name = ObfuscatedStrings.GetString(1517156513) + index.ToString();
    }
}

internal sealed class GraphTraversal
{
    /// <summary>
    /// Visits every node reachable from root once, in breadth-first order. onEdge fires only for
    /// the edge that first discovers a node, so the reported edges form a spanning tree. Nodes are
    /// marked when enqueued, which keeps duplicates out of the queue; the dictionary's bool values
    /// are never read. Example: A links to B and C, and B links to C, giving visit A, edges A-B and
    /// A-C, visit B, visit C, with B-C not reported.
    /// </summary>
    public static void BreadthFirstTraverse<NodeType>(NodeType root, Action<NodeType> visit, Action<NodeType, NodeType> onEdge) where NodeType : IGraphNode<NodeType>
    {
        Dictionary<NodeType, bool> visited = new Dictionary<NodeType, bool>();
        Queue<NodeType> pending = new Queue<NodeType>();
        visited.Add(root, false);
        pending.Enqueue(root);
        while (pending.Count > 0)
        {
            NodeType current = pending.Dequeue();
            visit(current);
            current.VisitNeighbours(delegate (NodeType neighbour)
            {
                if (!visited.ContainsKey(neighbour))
                {
                    visited.Add(neighbour, false);
                    onEdge(current, neighbour);
                    pending.Enqueue(neighbour);
                }
            });
        }
    }
}

/// <summary>
/// Ticks every two updates, and only sets itself up when the rigidbody has CubeAltimeter children.
/// </summary>
internal sealed class AltimeterManager : AltimeterTracker
{
    protected override int TicksPerUpdate()
    {
        return 2;
    }

    internal void Initialize(Rigidbody rigidbody, Svelto.Ticker.ITicker ticker, float interval, Svelto.Factories.IGameObjectFactory gameObjectFactory, ReadyGate readyGate)
    {
        CubeAltimeter[] altimeters = rigidbody.GetComponentsInChildren<CubeAltimeter>();
        if (altimeters.Length == 0)
        {
            // Without altimeters, neither the base tracker nor the HUD is initialized.
            return;
        }
        // The base is initialized before the HUD is created, because the HUD is handed this
        // manager.
        base.Initialize(rigidbody, interval, ticker);
        this.CreateHud(gameObjectFactory, readyGate);
    }

    private void CreateHud(Svelto.Factories.IGameObjectFactory gameObjectFactory, ReadyGate readyGate)
    {
        GameObject hudObject = gameObjectFactory.Build(ObfuscatedStrings.GetString(1517062924));
        AltimeterHud hud = hudObject.GetComponent<AltimeterHud>();
        hud.SetAltimeterManager(this, readyGate);
    }
}

/// <summary>
/// Once Registry has been injected, registers three view-type and presenter-type pairs under string
/// keys with the GuiComponentFactory.
/// </summary>
internal sealed class ClanViewRegistrar : IInjectionListener
{
    private GuiComponentFactory registry;

    void IInjectionListener.OnDependenciesInjected()
    {
        this.Registry.RegisterObjectInjectionCallback(ObfuscatedStrings.GetString(1517033367), typeof(Robocraft.GUI.ClanSearchListComponentView), typeof(chw));
        this.Registry.RegisterObjectInjectionCallback(ObfuscatedStrings.GetString(1517033340), typeof(Robocraft.GUI.ClanPlayersListComponentView), typeof(ClanMembersListPresenter));
        this.Registry.RegisterObjectInjectionCallback(ObfuscatedStrings.GetString(1517033321), typeof(Robocraft.GUI.GenericExpandeableListComponentView), typeof(uv));
    }

    [Inject]
    internal GuiComponentFactory Registry
    {
        get
        {
            return this.registry;
        }
        private set
        {
            this.registry = value;
        }
    }
}

/// <summary>
/// Mutable wrapper around a long that starts at -1. The copy constructor takes the other value at
/// that moment, and later changes to either object do not affect the other.
/// </summary>
internal sealed class SequenceNumber
{
    private long value;

    public SequenceNumber()
    {
        this.SetValue(-1L);
    }

    public SequenceNumber(SequenceNumber other)
    {
        this.SetValue(other.GetValue());
    }

    public long GetValue()
    {
        return this.value;
    }

    public void SetValue(long newValue)
    {
        this.value = newValue;
    }
}

internal sealed class HealCubesStatRecorder : StatAccumulateCommand
{
    /// <summary>
    /// Only sets the stat id for the StatAccumulateCommand base; all accumulation comes from the
    /// base class.
    /// </summary>
    protected override void Configure()
    {
        SetStatId(InGameStatId.HealCubes);
    }
}
