/*
 * A service request that fetches a player's data as a byte array with operation code 33. Inject
 * supplies the player name and id. Execute answers from the Payload cached in
 * GameStaticState.EntityLookup when the name is the logged-in user and a payload exists; otherwise
 * it sends the request through the base class. ParseResponse caches the returned bytes for the
 * local user and returns them. Both paths mark the request done, set progress to 1 and fire
 * onComplete(true).
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class FetchPlayerDataRequest : ConnectionRequestBase<byte[]>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<byte[]>, IServiceRequest<NamedCount>, IResponseHandler
{
	private bool skipCache;

	private string playerName;

	private uint playerId;

	private Action<bool> onComplete;

	private bool done;

	private float progress;

	public bool isDone
	{
		get
		{
			return done;
		}
	}

	public FetchPlayerDataRequest()
		: base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517129522), 3)
	{
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	private void AddOnComplete(Action<bool> callback)
	{
		onComplete = (Action<bool>)Delegate.Combine(onComplete, callback);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	private void RemoveOnComplete(Action<bool> callback)
	{
		onComplete = (Action<bool>)Delegate.Remove(onComplete, callback);
	}

	private void SetDone(bool value)
	{
		done = value;
	}

	public float GetProgress()
	{
		return progress;
	}

	private void SetProgress(float value)
	{
		progress = value;
	}

	protected override byte GetOperationCode()
	{
		return 33;
	}

	public void Inject(NamedCount dependency)
	{
		playerName = dependency.name;
		playerId = dependency.count;
	}

	public IAbstractTask AddCompleteCallback(Action<bool> callback)
	{
		onComplete = (Action<bool>)Delegate.Combine(onComplete, callback);
		return this;
	}

	public override void Execute()
	{
		// EntityLookup is indexed by playerId, so Inject must run before Execute.
		if (!skipCache && Authentication.User.Instance().Username == playerName && GameStaticState.EntityLookup[playerId].Payload != null)
		{
			// No response is parsed on the cached path, so the answer's succeed callback is
			// invoked here directly with the cached bytes.
			if (this.GetAnswer() != null && this.GetAnswer().succeed != null)
			{
				this.GetAnswer().succeed(GameStaticState.EntityLookup[playerId].Payload);
			}
			SetDone(true);
			SetProgress(1f);
			if (onComplete != null)
			{
				onComplete(true);
			}
		}
		else
		{
			base.Execute();
		}
	}

	protected override byte[] ParseResponse(OperationResponse response)
	{
		if (Authentication.User.Instance().Username == playerName)
		{
			// Only the local user's data is cached; data for other players is returned but not
			// stored.
			GameStaticState.EntityLookup[playerId].Payload = (byte[])response.Parameters[33];
		}
		SetDone(true);
		SetProgress(1f);
		if (onComplete != null)
		{
			onComplete(true);
		}
		return (byte[])response.Parameters[33];
	}

	protected override OperationRequest BuildOperationRequest()
	{
		OperationRequest operationRequest = new OperationRequest();
		operationRequest.OperationCode = GetOperationCode();
		Dictionary<byte, object> dictionary = new Dictionary<byte, object>();
		// Key 30 carries the name and key 31 the id. Convert.ToInt32 throws OverflowException for
		// ids above int.MaxValue.
		dictionary[30] = playerName;
		dictionary[31] = Convert.ToInt32(playerId);
		operationRequest.Parameters = dictionary;
		return operationRequest;
	}
}
