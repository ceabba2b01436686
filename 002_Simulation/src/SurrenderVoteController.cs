/*
 * Runs the surrender vote UI. After injection it registers seven handlers on the GameTimerService,
 * and it removes them when the framework is destroyed. Each tick advances the service's clock.
 * While the service's isRunning flag is false, input on axis 19 or 20 casts a single vote and sets
 * that flag. A vote also runs SurrenderVoteCommand, resumes the service and marks the view as
 * voted. Service callbacks update, show and hide the SurrenderVoteView and post sounds.
 */
using System;
using System.Collections;
using Fabric;
using Simulation;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.Tasks;
using Svelto.Ticker;

internal sealed class SurrenderVoteController: IWaitForFrameworkDestruction, Svelto.ES.Legacy.IComponent, IInjectionListener, ITickable, ITickableBase, ICharacterInputListener, IEditingHandler
{
	/// <summary>
	/// Null between UnbindView and the next BindView. Every handler that touches the view assumes
	/// one is bound.
	/// </summary>
	private SurrenderVoteView view;

	private int voteCount;

	private TargetingService player;

	private GameTimerService voteService;

	private CommandBuilder commandBuilder;

	public SurrenderVoteController()
	{
	}

	/// <summary>
	/// Removal in OnFrameworkDestroyed works with freshly created delegates because delegates for
	/// the same method and target compare equal.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		this.VoteService.AddBatchListener(new Action<FasterList<bool>, int>(this.OnVotesUpdated));
		this.VoteService.AddTickListener(new Action<int>(this.OnVoteStarted));
		this.VoteService.AddBeginListener(new Action(this.OnVoteEnded));
		this.VoteService.AddPauseListener(new Action(this.OnPlayerVoted));
		this.VoteService.AddFinishListener(new Action(this.OnPlayerInitiatedVote));
		this.VoteService.AddTimeCallback(new Action(this.OnTimeExpired));
		this.VoteService.AddTimeCallbackWithValue(new Action<double>(this.OnTimerUpdated));
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		this.VoteService.RemoveBatchListener(new Action<FasterList<bool>, int>(this.OnVotesUpdated));
		this.VoteService.RemoveTickListener(new Action<int>(this.OnVoteStarted));
		this.VoteService.RemoveBeginListener(new Action(this.OnVoteEnded));
		this.VoteService.RemovePauseListener(new Action(this.OnPlayerVoted));
		this.VoteService.RemoveFinishListener(new Action(this.OnPlayerInitiatedVote));
		this.VoteService.RemoveTimeCallback(new Action(this.OnTimeExpired));
		this.VoteService.RemoveTimeCallbackWithValue(new Action<double>(this.OnTimerUpdated));
	}

	[Inject]
	internal TargetingService Player
	{
		private get
		{
			return this.player;
		}
		set
		{
			this.player = value;
		}
	}

	[Inject]
	internal GameTimerService VoteService
	{
		private get
		{
			return this.voteService;
		}
		set
		{
			this.voteService = value;
		}
	}

	[Inject]
	internal CommandBuilder CommandBuilder
	{
		private get
		{
			return this.commandBuilder;
		}
		set
		{
			this.commandBuilder = value;
		}
	}

	/// <summary>
	/// Axis 19 above zero casts a surrender vote and axis 20 a vote against. Axis 19 wins if both
	/// are pressed, and setting isRunning blocks any later vote from input.
	/// </summary>
	public void HandleCharacterInput(CharacterInputArgs input)
	{
		if (!this.VoteService.isRunning)
		{
			if (input.axisValues[19] > 0f)
			{
				this.voteCount++;
				this.VoteService.isRunning = true;
				this.Vote(true);
				return;
			}
			if (input.axisValues[20] > 0f)
			{
				this.voteCount++;
				this.VoteService.isRunning = true;
				this.Vote(false);
			}
		}
	}

	public void BindView(SurrenderVoteView view)
	{
		this.view = view;
	}

	public void UnbindView(SurrenderVoteView view)
	{
		this.view = null;
	}

	public void Tick(float deltaSec)
	{
		this.VoteService.AdvanceTime(deltaSec);
	}

	/// <summary>
	/// Sends the choice through SurrenderVoteCommand, then resumes the service and marks the local
	/// player as voted in the view.
	/// </summary>
	private void Vote(bool surrender)
	{
		this.CommandBuilder.Build<SurrenderVoteCommand>().Inject(surrender).Execute();
		this.VoteService.Resume();
		this.OnPlayerVoted();
	}

	/// <summary>
	/// Expects at least one vote, because the last entry decides which of two sounds plays.
	/// </summary>
	private void OnVotesUpdated(FasterList<bool> votes, int playerCount)
	{
		this.view.UpdateVotes(votes, playerCount);
		if (votes[votes.Count - 1])
		{
			EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517144957), EventAction.PlayEvent);
			return;
		}
		EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517144933), EventAction.PlayEvent);
	}

	/// <summary>
	/// The view's countdown updates only while IsRunning() reports false.
	/// </summary>
	private void OnTimerUpdated(double remaining)
	{
		if (!this.VoteService.IsRunning())
		{
			this.view.UpdateTimer(remaining);
		}
	}

	/// <summary>
	/// When time expires and IsRunning() is false, a vote against surrender is cast automatically.
	/// </summary>
	private void OnTimeExpired()
	{
		if (!this.VoteService.IsRunning())
		{
			this.Vote(false);
		}
	}

	private void OnVoteStarted(int initiator)
	{
		this.view.ShowTimer();
		this.view.Show(initiator);
		EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517144908), EventAction.PlayEvent);
	}

	private void OnVoteEnded()
	{
		TaskRunner.Instance.Run(new Func<IEnumerator>(this.HideVote));
	}

	/// <summary>
	/// The view stays up for 2 seconds after the service signals, then the closing sound plays and
	/// the view hides.
	/// </summary>
	private IEnumerator HideVote()
	{
		yield return new Svelto.Tasks.WaitForSecondsEnumerator(2f);
		EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517144984), EventAction.PlayEvent);
		this.view.Hide();
	}

	private void OnPlayerVoted()
	{
		this.view.PlayerVoted();
	}

	private void OnPlayerInitiatedVote()
	{
		this.view.PlayerVoted();
	}
}
