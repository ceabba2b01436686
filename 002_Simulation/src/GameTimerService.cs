using System;
using Svelto.DataStructures;

internal sealed class GameTimerService
{
	public bool isRunning;

	Action<FasterList<bool>, int> _onVotes = delegate { };
	Action<int> _onVoteStarted = delegate { };
	Action _onVoteEnded = delegate { };
	Action _onPlayerVoted = delegate { };
	Action _onVoteRequested = delegate { };
	Action _onTimeExpired = delegate { };
	Action<double> _onTimeChanged = delegate { };

	int _voteDuration;
	int _playerCount;
	double _remaining;
	bool _voting;

	public void AddBatchListener(Action<FasterList<bool>, int> listener) { _onVotes += listener; }
	public void RemoveBatchListener(Action<FasterList<bool>, int> listener) { _onVotes -= listener; }

	public void AddTickListener(Action<int> listener) { _onVoteStarted += listener; }
	public void RemoveTickListener(Action<int> listener) { _onVoteStarted -= listener; }

	public void AddBeginListener(Action listener) { _onVoteEnded += listener; }
	public void RemoveBeginListener(Action listener) { _onVoteEnded -= listener; }

	public void AddPauseListener(Action listener) { _onPlayerVoted += listener; }
	public void RemovePauseListener(Action listener) { _onPlayerVoted -= listener; }

	public void AddFinishListener(Action listener) { _onVoteRequested += listener; }
	public void RemoveFinishListener(Action listener) { _onVoteRequested -= listener; }

	public void AddTimeCallback(Action callback) { _onTimeExpired += callback; }
	public void RemoveTimeCallback(Action callback) { _onTimeExpired -= callback; }

	public void AddTimeCallbackWithValue(Action<double> callback) { _onTimeChanged += callback; }
	public void RemoveTimeCallbackWithValue(Action<double> callback) { _onTimeChanged -= callback; }

	public bool IsRunning()
	{
		return isRunning;
	}

	public void SetTimings(int initialDelay, int voteDuration, int voteCooldown, int playerCount)
	{
		_voteDuration = voteDuration;
		_playerCount = playerCount;
	}

	public void RequestFinish()
	{
		_onVoteRequested();
	}

	public void Tick(int initiator)
	{
		isRunning = false;
		_voting = true;
		_remaining = _voteDuration;

		_onVoteStarted(initiator);
		_onTimeChanged(_remaining);
	}

	public void ProcessBatch(FasterList<bool> votes)
	{
		_onVotes(votes, Math.Max(_playerCount, votes.Count));

		if (votes.Count >= _playerCount && _voting)
			EndVote();
	}

	public void Decline()
	{
		if (_voting)
			EndVote();
	}

	public void Resume()
	{
		_onPlayerVoted();
	}

	public void AdvanceTime(float deltaSec)
	{
		if (_voting == false)
			return;

		_remaining = Math.Max(0.0, _remaining - deltaSec);
		_onTimeChanged(_remaining);

		if (_remaining <= 0.0)
		{
			_onTimeExpired();
			EndVote();
		}
	}

	void EndVote()
	{
		_voting = false;
		_onVoteEnded();
	}
}
