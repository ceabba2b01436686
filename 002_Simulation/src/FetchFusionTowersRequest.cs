/*
 * Fetches fusion tower upgrade settings with operation 55 and keeps them in
 * GameStaticState.FusionTowerCache, so later runs skip the server. The class also works as a task.
 * Complete sets done, sets progress to 1 and fires the callbacks added through
 * AddCompletionCallback, both on a cache hit and after a fresh parse. Either way the answer
 * delivers the cached object.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

internal sealed class FetchFusionTowersRequest : ConnectionRequestBase<FusionTowersData>, Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IAnswerOnComplete<FusionTowersData>, GetFusionTowersRequest
{
	public FetchFusionTowersRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517154158), 0)
	{
	}
	
	protected override byte GetOperationCode()
	{
		return 55;
	}
	
	public override void Execute()
	{
		if (GameStaticState.FusionTowerCache != null)
		{
			// A cache hit tolerates a missing answer or success callback, and Complete still runs
			// so task waiters resume.
			if (this.GetAnswer() != null && this.GetAnswer().succeed != null)
			{
				this.GetAnswer().succeed.Invoke(this.GetCachedData());
			}

			this.Complete();
		}
		else
		{
			base.Execute();
		}
	}
	
	public bool isDone
	{
		get
		{
			return this.done;
		}
	}
	
	private void SetDone(bool a)
	{
		this.done = a;
	}
	
	public float GetProgress()
	{
		return this.progress;
	}
	
	private void SetProgress(float a)
	{
		this.progress = a;
	}
	
	public Svelto.Tasks.IAbstractTask AddCompletionCallback(Action<bool> a)
	{
		// Handlers accumulate and each receives true on Complete; returning this allows chaining.
		this.onComplete += a;
		return this;
	}
	
	protected override OperationRequest BuildOperationRequest()
	{
		OperationRequest op = new OperationRequest();
		op.Parameters = new Dictionary<byte, object>();
		op.OperationCode = this.GetOperationCode();
		return op;
	}
	
	protected override FusionTowersData ParseResponse(OperationResponse a)
	{
		Dictionary<uint, FusionTowersUpgradeData> dictionary = new Dictionary<uint, FusionTowersUpgradeData>();
		// Response parameter 1 holds named sections: one maps tower ids to two per-tower values,
		// the other holds two global values.
		Dictionary<string, Hashtable> dictionary2 = (Dictionary<string, Hashtable>)((Dictionary<byte, object>)a.Parameters)[1];
		Hashtable hashtable = dictionary2[ObfuscatedStrings.GetString(1517154127)];
		foreach (object current in ((Dictionary<object, object>)hashtable).Keys)
		{
			// Keys go through a string before parsing as uint, so a non-numeric key throws; two
			// keys parsing to one id make Add throw.
			string text = Convert.ToString(current);
			uint key = Convert.ToUInt32(text);
			Dictionary<string, object> dictionary3 = (Dictionary<string, object>)hashtable[text];
			float num = Convert.ToSingle(dictionary3[ObfuscatedStrings.GetString(1517154107)]);
			float num2 = Convert.ToSingle(dictionary3[ObfuscatedStrings.GetString(1517154079)]);
			FusionTowersUpgradeData value = new FusionTowersUpgradeData(num, num2);
			dictionary.Add(key, value);
		}
		Hashtable hashtable2 = dictionary2[ObfuscatedStrings.GetString(1517154046)];
		FusionTowersData result = new FusionTowersData(Convert.ToSingle(hashtable2[ObfuscatedStrings.GetString(1517154029)]), Convert.ToSingle(hashtable2[ObfuscatedStrings.GetString(1517154001)]), dictionary);
		// Written before Complete, so completion callbacks and the returned value both see the new
		// data.
		GameStaticState.FusionTowerCache = result;
		this.Complete();
		return this.GetCachedData();
	}
	
	private FusionTowersData GetCachedData()
	{
		return GameStaticState.FusionTowerCache;
	}
	
	private void Complete()
	{
		this.SetDone(true);
		this.SetProgress(1f);
		if (this.onComplete != null)
		{
			this.onComplete(true);
		}
	}
	
	private Action<bool> onComplete;
	
	private bool done;
	
	private float progress;
}
