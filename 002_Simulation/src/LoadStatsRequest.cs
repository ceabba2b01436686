/*
 * Service request that also acts as a task. It sends operation 62 with no parameters, reads four
 * integers from the hashtable in response parameter 70, and answers with them as an IntQuad. After
 * a parse or a failure it marks itself done with progress 1 and invokes the OnComplete callbacks.
 * UpdatePrestigeData resets done and progress so the task reads as running again.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class LoadStatsRequest : ServiceRequestBase<IntQuad>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<IntQuad>, StatsRequest2
{
	public LoadStatsRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517129380), 0)
	{
	}

	private event Action<bool> onComplete;

	public bool isDone
	{
		get
		{
			return this.done;
		}
	}

	private void SetDone(bool value)
	{
		this.done = value;
	}

	public float GetProgress()
	{
		return this.progress;
	}

	private void SetProgress(float value)
	{
		this.progress = value;
	}

	protected override byte GetOperationCode()
	{
		return 62;
	}

	/// <summary>
	/// Callbacks accumulate, and each one fires on every later finish, not only the next.
	/// </summary>
	public IAbstractTask OnComplete(Action<bool> callback)
	{
		this.onComplete += callback;
		return this;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		OperationRequest operationRequest = new OperationRequest();
		Dictionary<byte, object> dictionary = new Dictionary<byte, object>();
		operationRequest.Parameters = dictionary;
		operationRequest.OperationCode = this.GetOperationCode();
		return operationRequest;
	}

	protected override IntQuad ParseResponse(OperationResponse response)
	{
		Hashtable hashtable = (Hashtable)((Dictionary<byte, object>)response.Parameters)[70];
		// Each stat is read by a looked-up key, and Convert.ToInt32 turns a missing (null) entry
		// into 0.
		this.firstStat = Convert.ToInt32(hashtable[ObfuscatedStrings.GetString(1517129343)]);
		this.secondStat = Convert.ToInt32(hashtable[ObfuscatedStrings.GetString(1517129308)]);
		this.thirdStat = Convert.ToInt32(hashtable[ObfuscatedStrings.GetString(1517129277)]);
		this.fourthStat = Convert.ToInt32(hashtable[ObfuscatedStrings.GetString(1517129236)]);
		this.FinishTask();
		return new IntQuad(this.firstStat, this.secondStat, this.thirdStat, this.fourthStat);
	}

	protected override void OnFailed(Exception exception)
	{
		this.FinishTask();
		base.OnFailed(exception);
	}

	private void FinishTask()
	{
		this.SetDone(true);
		this.SetProgress(1f);
		if (this.onComplete != null)
		{
			// The flag passed is true on both the success and the failure path.
			this.onComplete(true);
		}
	}

	internal void Complete()
	{
		this.OnFinished();
	}

	public void UpdatePrestigeData()
	{
		this.SetDone(false);
		this.SetProgress(0f);
	}

	private int firstStat;

	private int secondStat;

	private int thirdStat;

	private int fourthStat;

	private bool done;

	private float progress;
}
