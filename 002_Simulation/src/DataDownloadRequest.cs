/*
 * Uploads a byte payload for an id as Photon operation 32, and when the server replies it stores
 * the same bytes on the matching entry of GameStaticState.EntityLookup. Both Inject overloads
 * write the same id and payload fields, so the later call decides what is sent. The class also
 * works as a task: ReadResponse sets progress to 1, calls the combined completion callbacks with
 * true, and only after that reports isDone.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class DataDownloadRequest : ExitAwareOperation, IServiceRequest, IAnswerOnComplete, IAbstractTask, ITask, IServiceRequest<StratUserData>, IGetFriendStratInfoOperation, IServiceRequest<SaveMachineColorsInfo>, SaveMachineColorsRequestService
{
	public DataDownloadRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517132558), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 32;
	}

	public void Inject(StratUserData data)
	{
		this._userId = data.ingameId;
		this._strat = data.strat;
	}

	/// <summary>
	/// Writes the same two fields as the StratUserData overload, using the machine id as the key.
	/// </summary>
	public void Inject(SaveMachineColorsInfo info)
	{
		this._userId = info.machineId;
		this._strat = info.colorData;
	}

	public bool isDone
	{
		get
		{
			return this._isDone;
		}
	}

	private void SetIsDone(bool value)
	{
		this._isDone = value;
	}

	public float GetProgress()
	{
		return this._progress;
	}

	private void SetProgress(float progress)
	{
		this._progress = progress;
	}

	/// <summary>
	/// Callbacks pile up through Delegate.Combine and cannot be removed; each one runs once per
	/// response.
	/// </summary>
	public IAbstractTask AddCompletionCallback(Action<bool> action)
	{
		this._onComplete = (Action<bool>)Delegate.Combine(this._onComplete, action);
		return this;
	}

	/// <summary>
	/// The uint id is sent as an int; Convert.ToInt32 throws OverflowException for ids above
	/// int.MaxValue.
	/// </summary>
	protected override OperationRequest BuildOperationRequest()
	{
		return new OperationRequest
		{
			OperationCode = this.GetOperationCode(),
			Parameters = new Dictionary<byte, object>
			{
				{
					(byte)31,
					Convert.ToInt32(this._userId)
				},
				{
					(byte)33,
					this._strat
				}
			}
		};
	}

	protected override void ReadResponse(OperationResponse photonAnswer)
	{
		// The payload is stored before the callbacks run, so they already see the new bytes.
		GameStaticState.EntityLookup[this._userId].Payload = this._strat;
		this.SetProgress(1f);
		if (this._onComplete != null)
		{
			this._onComplete(true);
		}
		this.SetIsDone(true);
	}

	private uint _userId;

	private byte[] _strat;

	private Action<bool> _onComplete;

	private bool _isDone;

	private float _progress;
}
