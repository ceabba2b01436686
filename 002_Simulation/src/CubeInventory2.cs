/*
 * Tracks how many cubes of each type are pending, keeps a cached total value priced through
 * PriceTable, and commits the counts to a service. Every mutator recomputes totalValue from
 * scratch, so the cache follows cubeCounts. Listeners hear of a new total only through
 * NotifyTotalChanged. A commit starts in BeginCommit; TimeService.Load then calls
 * OnWarehouseSpaceReceived, which either stops or sends a CommitRequest whose answer lands in
 * OnCommitSucceeded or OnCommitFailed. The loading screen is shown at the start and hidden on each
 * of those outcomes. The stored commitCompleted callback runs only after the returned ownership is
 * applied and the counts are cleared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Fabric;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class CubeInventory2
{
	/// <summary>
	/// Pending count per cube type. RemoveCount drops a type once it reaches zero, and GetCount
	/// reports 0 for types that have no entry.
	/// </summary>
	private Dictionary<CubeTypeID, uint> cubeCounts;

	private GameObject loadingScreen;

	/// <summary>
	/// Sum of price times count over cubeCounts, rewritten by RecalculateTotalValue and read
	/// directly by CalculateCost, CheckAffordable and the commit path.
	/// </summary>
	private long totalValue;

	/// <summary>
	/// Set by BeginCommit and invoked only by OnCommitSucceeded, after the result is applied and
	/// the counts are cleared.
	/// </summary>
	private Action commitCompleted;

	private Action<long> onTotalChanged;

	private Action<uint, long> onCommitted;

	private Action onEmpty;

	private ConfigProvider configProvider;

	private ICubeRarityProvider priceTable;

	private CameraRig cubeStorage;

	private IServiceRequestFactory serviceRequests;

	private ICubeStorage timeService;

	private IGameObjectFactory gameObjectFactory;

	public CubeInventory2()
	{
		this.cubeCounts = new Dictionary<CubeTypeID, uint>();
		// The three listener delegates start as empty handlers, so they can be invoked without a
		// null check. Nothing outside holds those handlers, so Remove calls from outside never
		// strip them.
		this.onTotalChanged = delegate(long value)
		{
		};
		this.onCommitted = delegate(uint amount, long price)
		{
		};
		this.onEmpty = delegate()
		{
		};
		this.totalValue = 0L;
	}

	/// <summary>
	/// Each add and remove method runs under the instance lock taken by
	/// MethodImplOptions.Synchronized, so concurrent subscriptions cannot overwrite each other's
	/// Combine or Remove result.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddTotalChangedListener(Action<long> listener)
	{
		this.onTotalChanged = (Action<long>)Delegate.Combine(this.onTotalChanged, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveTotalChangedListener(Action<long> listener)
	{
		this.onTotalChanged = (Action<long>)Delegate.Remove(this.onTotalChanged, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCommittedListener(Action<uint, long> listener)
	{
		this.onCommitted = (Action<uint, long>)Delegate.Combine(this.onCommitted, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCommittedListener(Action<uint, long> listener)
	{
		this.onCommitted = (Action<uint, long>)Delegate.Remove(this.onCommitted, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddEmptyListener(Action listener)
	{
		this.onEmpty = (Action)Delegate.Combine(this.onEmpty, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveEmptyListener(Action listener)
	{
		this.onEmpty = (Action)Delegate.Remove(this.onEmpty, listener);
	}

	/// <summary>
	/// Each injected property is filled by the IoC container; its private getter keeps reads inside
	/// this class.
	/// </summary>
	[Inject]
	internal ConfigProvider ConfigProvider
	{
		private get
		{
			return this.configProvider;
		}
		set
		{
			this.configProvider = value;
		}
	}

	[Inject]
	internal ICubeRarityProvider PriceTable
	{
		private get
		{
			return this.priceTable;
		}
		set
		{
			this.priceTable = value;
		}
	}

	[Inject]
	internal CameraRig CubeStorage
	{
		private get
		{
			return this.cubeStorage;
		}
		set
		{
			this.cubeStorage = value;
		}
	}

	[Inject]
	internal IServiceRequestFactory ServiceRequests
	{
		private get
		{
			return this.serviceRequests;
		}
		set
		{
			this.serviceRequests = value;
		}
	}

	[Inject]
	internal ICubeStorage TimeService
	{
		private get
		{
			return this.timeService;
		}
		set
		{
			this.timeService = value;
		}
	}

	[Inject]
	internal IGameObjectFactory GameObjectFactory
	{
		private get
		{
			return this.gameObjectFactory;
		}
		set
		{
			this.gameObjectFactory = value;
		}
	}

	public long GetTotalValue()
	{
		return this.totalValue;
	}

	public void ForEachCount(Action<CubeTypeID, uint> callback)
	{
		foreach (KeyValuePair<CubeTypeID, uint> keyValuePair in this.cubeCounts)
		{
			callback(keyValuePair.Key, keyValuePair.Value);
		}
	}

	public void RemoveCount(CubeTypeID cubeTypeID, uint amount)
	{
		if (this.cubeCounts.ContainsKey(cubeTypeID))
		{
			uint current = this.cubeCounts[cubeTypeID];
			// The uint subtraction wraps before the cast. For example, current 3 and amount 5 give
			// 4294967294, which casts to -2 and clamps to 0; the entry is then removed below.
			uint value = (uint)Mathf.Clamp((int)(current - amount), 0, 2147483647);
			this.cubeCounts[cubeTypeID] = value;
			if (this.cubeCounts[cubeTypeID] == 0u)
			{
				this.cubeCounts.Remove(cubeTypeID);
			}
		}
		// Runs even when the type was absent, so totalValue is always refreshed.
		this.RecalculateTotalValue();
	}

	public long CalculateCost(CubeTypeID cubeTypeID, uint amount)
	{
		// The result is the projected total, not the cost of this batch alone. For example, a
		// total of 500, a price of 20 and an amount of 3 return 560.
		long cost = (long)(this.PriceTable.GetCubePrice(cubeTypeID) * amount);
		return this.totalValue + cost;
	}

	public void AddCount(CubeTypeID cubeTypeID, uint amount)
	{
		// A new type takes the amount as given, including 0; an existing type has the amount added
		// to its count.
		if (!this.cubeCounts.ContainsKey(cubeTypeID))
		{
			this.cubeCounts.Add(cubeTypeID, amount);
		}
		else
		{
			this.cubeCounts[cubeTypeID] += amount;
		}
		this.RecalculateTotalValue();
	}

	public void CheckAffordable(Action<bool> callback)
	{
		Action<bool> action = callback;
		// The comparison uses totalValue as it stands when the observer fires, not when this
		// method is called. The callback gets true only when the reported value is strictly below
		// the total.
		this.TimeService.AddObserver_PollRunOnce(delegate(long amountOfSpaceInWarehouse)
		{
			if (amountOfSpaceInWarehouse < this.totalValue)
			{
				action(true);
			}
			else
			{
				action(false);
			}
		});
	}

	private void RecalculateTotalValue()
	{
		// Resets to zero before summing, so an empty inventory yields 0 and no stale contribution
		// survives.
		this.totalValue = 0L;
		foreach (KeyValuePair<CubeTypeID, uint> keyValuePair in this.cubeCounts)
		{
			uint value = keyValuePair.Value;
			CubeTypeID key = keyValuePair.Key;
			this.totalValue += (long)(this.PriceTable.GetCubePrice(key) * value);
		}
	}

	public uint GetTotalCount()
	{
		// Sum of all per-type counts; returns 0 when the dictionary is empty.
		uint total = 0u;
		using (Dictionary<CubeTypeID, uint>.Enumerator enumerator = this.cubeCounts.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<CubeTypeID, uint> keyValuePair = enumerator.Current;
				total += keyValuePair.Value;
			}
		}
		return total;
	}

	public uint GetCount(CubeTypeID cubeTypeID)
	{
		if (this.cubeCounts.ContainsKey(cubeTypeID))
		{
			return this.cubeCounts[cubeTypeID];
		}
		return 0u;
	}

	private void ShowLoadingScreen()
	{
		// Builds a fresh loading-screen object each time. It then renames it, activates it and
		// sets its text from the string table.
		this.loadingScreen = this.GameObjectFactory.Build(ObfuscatedStrings.GetString(1517078170));
		this.loadingScreen.name = ObfuscatedStrings.GetString(1517035610);
		this.loadingScreen.SetActive(true);
		this.loadingScreen.GetComponent<GenericLoadingScreen>().text = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517081384));
	}

	private void HideLoadingScreen()
	{
		// Unity destroys the object at the end of the frame; clearing the field marks the screen
		// as hidden.
		UnityEngine.Object.Destroy(this.loadingScreen);
		this.loadingScreen = null;
	}

	private void ShowFatalError(ServiceBehaviour serviceBehaviour)
	{
		Action MainBehaviour = delegate()
		{
			// The error dialog's only action quits the application.
			Application.Quit();
		};
		ErrorDialogData error = new ErrorDialogData(serviceBehaviour.errorTitle, serviceBehaviour.errorBody, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517062150)), MainBehaviour);
		ErrorReporter2.ShowError(error, null, true);
	}

	public void NotifyTotalChanged(long value)
	{
		this.onTotalChanged(value);
	}

	public void CommitOrFail()
	{
		uint count = this.GetTotalCount();
		// A zero count plays the error sound; any nonzero count fires the onEmpty listeners.
		if (count == 0u)
		{
			EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonError));
		}
		else
		{
			this.onEmpty();
		}
	}

	public void CommitAndNotify()
	{
		uint count = this.GetTotalCount();
		// Recomputes first, so onCommitted receives a total that matches the count just taken.
		this.RecalculateTotalValue();
		if (count == 0u)
		{
			EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonError));
		}
		else
		{
			this.onCommitted(count, this.totalValue);
		}
	}

	public void ClearAll()
	{
		Utility.Console.Log(ObfuscatedStrings.GetString(1517035582), null, null);
		// Clearing and then recomputing leaves totalValue at 0.
		this.cubeCounts.Clear();
		this.RecalculateTotalValue();
	}

	public void BeginCommit(Action onCompleted)
	{
		// The callback is stored before Load starts, because OnWarehouseSpaceReceived may lead to
		// OnCommitSucceeded, which reads it.
		this.commitCompleted = onCompleted;
		this.ShowLoadingScreen();
		this.TimeService.Load(new Action<long>(this.OnWarehouseSpaceReceived));
	}

	private void OnWarehouseSpaceReceived(long amountOfWarehouseSpace)
	{
		this.RecalculateTotalValue();
		// The check is strict. A total of 1200 against 1000 stops the commit, while a total of
		// 1000 against 1000 sends it. On the stopping path the screen is hidden and
		// commitCompleted is not invoked.
		if (this.totalValue > amountOfWarehouseSpace)
		{
			this.HideLoadingScreen();
			Utility.Console.Log(ObfuscatedStrings.GetString(1517035548), null, null);
		}
		else
		{
			this.SendCommitRequest();
		}
	}

	private void SendCommitRequest()
	{
		Dictionary<uint, uint> cubesById = new Dictionary<uint, uint>();
		uint totalCount = 0u;
		using (Dictionary<CubeTypeID, uint>.Enumerator enumerator = this.cubeCounts.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<CubeTypeID, uint> keyValuePair = enumerator.Current;
				// The request is keyed by the raw numeric ID rather than by CubeTypeID.
				cubesById[keyValuePair.Key.ID] = keyValuePair.Value;
				totalCount += keyValuePair.Value;
			}
		}
		CommitRequest serviceCall = this.ServiceRequests.Create<CommitRequest, Dictionary<uint, uint>>(cubesById);
		// The success and failure handlers are attached before Execute runs.
		serviceCall.SetAnswer(new ServiceAnswer<WeaponTargetMap>(new Action<WeaponTargetMap>(this.OnCommitSucceeded), new Action<ServiceBehaviour>(this.OnCommitFailed)));
		serviceCall.Execute();
		// Both the long total and the uint count are cast to int before logging.
		Telemetry.LogTwoInts((int)this.totalValue, (int)totalCount);
	}

	private void OnCommitSucceeded(WeaponTargetMap result)
	{
		// Hidden first so both the success and the exception branch leave no loading screen.
		this.HideLoadingScreen();
		try
		{
			this.ApplyCommitResult(result);
		}
		catch (Exception ex)
		{
			Utility.Console.LogError(ObfuscatedStrings.GetString(1517036493) + ex.Message, true);
			Utility.Console.LogError(ex.StackTrace, true);
			ServiceBehaviour behaviour = new ServiceBehaviour(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517036459));
			this.ShowFatalError(behaviour);
			// Returning here skips ClearAll and commitCompleted, so the pending counts stay in
			// place.
			return;
		}
		// Clearing comes after a successful apply, so pending counts are only discarded once
		// ownership has been written.
		this.ClearAll();
		this.commitCompleted();
	}

	private void ApplyCommitResult(WeaponTargetMap result)
	{
		// Calls Load with no callback before the owned counts are written.
		this.TimeService.Load(null);
		using (Dictionary<uint, uint>.Enumerator enumerator = result.mapping.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<uint, uint> keyValuePair = enumerator.Current;
				// Each entry of the returned mapping sets the owned count for the cube type built
				// from its raw ID.
				this.CubeStorage.SetOwned(new CubeTypeID(keyValuePair.Key), keyValuePair.Value);
			}
		}
	}

	private void OnCommitFailed(ServiceBehaviour serviceBehaviour)
	{
		// The retry button shows the loading screen again and then runs the service's
		// MainBehaviour.
		Action retry = delegate()
		{
			this.ShowLoadingScreen();
			serviceBehaviour.MainBehaviour();
		};
		this.HideLoadingScreen();
		string retryText = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517078120));
		// The dialog offers retry, labelled from the string table, and the service's own
		// alternative text and action.
		ErrorReporter2.ShowError(new ErrorDialogData(serviceBehaviour.errorTitle, serviceBehaviour.errorBody, retryText, serviceBehaviour.alternativeText, retry, serviceBehaviour.Alternative), null, true);
	}

	public bool CanAddCube(CubeRecord cube)
	{
		CubeTypeID cubeType = cube.CubeType;
		if (!this.cubeCounts.ContainsKey(cubeType))
		{
			// A type with no entry is always accepted, whatever its Revision.
			return true;
		}
		uint current = this.cubeCounts[cubeType];
		uint added = cube.Revision;
		// Caps a type at 1000. For example, 990 plus 10 is accepted, and 990 plus 11 is rejected.
		return current + added <= 1000u;
	}
}
