/*
 * Sends the injected flag's IsActive value as a Photon operation. When the response arrives it
 * copies that value to the active session's isEnabled and completes as a task. Inject must be
 * called before the request is built. Completion marks the request done, sets progress to 1 and
 * calls the registered completion callbacks with true. The content of the response is not read.
 */
using System;
using Services.Web.Photon.Responses;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class SyncPlayerRequest : ExitAwareOperation, IServiceRequest, IAnswerOnComplete, IAbstractTask, ITask, IServiceRequest<StateFlag>, ISyncPlayerTrait
{
	private StateFlag _flag;
	private Action<bool> _onComplete;
	private bool _isDone;
	private float _progress;

	public SyncPlayerRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517132681), 0)
	{
	}
	public bool isDone
	{
		get
		{
			return this._isDone;
		}
	}
	private void SetDone(bool value)
	{
		this._isDone = value;
	}
	public float GetProgress()
	{
		return this._progress;
	}
	private void SetProgress(float value)
	{
		this._progress = value;
	}
	public void Inject(StateFlag flag)
	{
		this._flag = flag;
	}
	public IAbstractTask AddCompletionCallback(Action<bool> onProgress)
	{
		// Callbacks build up through delegate combining; _onComplete stays null until the first
		// one is added, which Complete checks for.
		this._onComplete = (Action<bool>)Delegate.Combine(this._onComplete, onProgress);
		return this;
	}
	protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
	{
		ExitGames.Client.Photon.OperationRequest operationRequest = new ExitGames.Client.Photon.OperationRequest();
		operationRequest.OperationCode = this.GetOperationCode();
		operationRequest.Parameters = new System.Collections.Generic.Dictionary<byte, object>
		{
			{
				18,
				this._flag.IsActive
			}
		};
		return operationRequest;
	}
	protected override void HandleResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		this.ApplyToSession();
		this.Complete();
	}
	private void ApplyToSession()
	{
		// Throws when no session is active, so Complete is skipped and the callbacks never run.
		bool flag = GameStaticState.ActiveSession == null;
		if (flag)
		{
			throw new Exception(ObfuscatedStrings.GetString(1517132649));
		}
		GameStaticState.ActiveSession.isEnabled = this._flag.IsActive;
	}
	private void Complete()
	{
		this.SetDone(true);
		this.SetProgress(1f);
		bool flag = this._onComplete != null;
		if (flag)
		{
			this._onComplete(true);
		}
	}
	protected override byte GetOperationCode()
	{
		return 19;
	}
}
