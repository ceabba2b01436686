/*
 * Keeps, for each cube type ID, an owned count and a separate used count, and reports the
 * available amount as owned minus used. OnFrameworkInitialized and Load both send a map data
 * request; the answer stores the owned counts, gives every unseen type a used count of 0, and adds
 * it to a set of newly seen IDs. That set is saved through a cct request and reloaded through an
 * IAnswerable request, which replaces it in place. Count listeners get (type, count) after each
 * change, and WhenLoaded queues actions until the first data arrives. OnCubeValueReceived reads
 * m_SpoilCube, which only OnDefaultDataReceived creates, so the first answer must be handled
 * before a Load answer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;
using UnityObject = UnityEngine.Object;

internal sealed class CubeInventory : IWaitForFrameworkInitialization, CameraRig
{
	/// <summary>
	/// Queued WhenLoaded actions, run once per received answer; afterwards it is replaced with an
	/// empty method.
	/// </summary>
	Action m_ReceivedAction;
	/// <summary>
	/// Starts as an empty lambda so it can be invoked with no listeners attached.
	/// </summary>
	Action<CubeTypeID, UInt32> m_OnCubeCountChanged = (_, __) => { };
	Dictionary<UInt32, UInt32> m_CubeCount;
	/// <summary>
	/// Used count per type ID, kept next to m_CubeCount.
	/// </summary>
	Dictionary<UInt32, UInt32> m_SpoilCube;
	readonly Action<ServiceBehaviour> m_Error;
	/// <summary>
	/// IDs of cube types added since they were last used; consuming a cube removes its ID.
	/// </summary>
	HashSet<UInt32> m_NotifiedSpoils;
	GameObject _cubeLoadingScreen;

	public CubeInventory()
	{
		m_ReceivedAction = OnGetDefaultData;
		m_NotifiedSpoils = new HashSet<UInt32>();
		m_Error = Error;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCountListener(Action<CubeTypeID, UInt32> listener)
	{
		m_OnCubeCountChanged += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCountListener(Action<CubeTypeID, UInt32> listener)
	{
		m_OnCubeCountChanged -= listener;
	}

	void IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		var request = ServiceRequestFactory.Create<IGetMapDataRequest>()
			.SetAnswer(new ServiceAnswer<Dictionary<UInt32, UInt32>>(OnDefaultDataReceived, m_Error));
		request.Execute();
	}

	[Inject] public IServiceRequestFactory ServiceRequestFactory { private get; set; }

	[Inject] public IGameObjectFactory GameObjectFactory { private get; set; }

	public void WhenLoaded(Action action)
	{
		// m_CubeCount stays null until the first answer arrives, so null means not yet loaded.
		if (m_CubeCount == null) // cubes not yet retrieved, do this action once we retrieved them
			m_ReceivedAction += action;
		else
			action();
	}

	public HashSet<uint> GetNewCubeIds()
	{
		return m_NotifiedSpoils;
	}

	public void SetNewCubeIds(HashSet<uint> value)
	{
		m_NotifiedSpoils = value;
	}

	public void Load(Action callback = null)
	{
		// The loading screen is destroyed in OnGetCubesValues when the answer arrives.
		ShowLoadingScreen();
		var request = ServiceRequestFactory.Create<IGetMapDataRequest>()
			.SetAnswer(new ServiceAnswer<Dictionary<UInt32, UInt32>>
			(cubes =>
			 {
				 OnGetCubesValues(callback, cubes);
				 DeserializeNotifiedSpoils();
			 }, m_Error));
		request.Execute();
	}

	public UInt32 GetOwnedCount(CubeTypeID cubeID)
	{
		var cubeCount = 0u;
		if (IsOwned(cubeID))
			cubeCount = m_CubeCount[cubeID.ID];
		return cubeCount;
	}

	/// <summary>
	/// Example: owned 5 and used 2 gives 3. If used is above owned, for example 5 used of 2 owned,
	/// the mismatch is reported and 0 is returned.
	/// </summary>
	public UInt32 GetAvailableCount(CubeTypeID cubeID)
	{
		UInt32 cubeCount = 0;

		if (IsOwned(cubeID))
		{
			var currentCubeAmount = m_CubeCount[cubeID.ID];
			// some sanity check, spoiled would never be higher than the total
			var spoiled = 0u;
			if (m_SpoilCube.ContainsKey(cubeID.ID))
				spoiled = m_SpoilCube[cubeID.ID];
			if (currentCubeAmount < spoiled)
			{
				var errorMessage = string.Format(ObfuscatedStrings.GetString(1517078255),
												 Authentication.User.Instance().Username,
												 cubeID.ID.ToString("X"));
				ErrorReporter.Report("GTE_BUG_Cube_Spoiler_API", errorMessage, null, null);

				currentCubeAmount = 0;
			}
			else
			{
				currentCubeAmount = currentCubeAmount - spoiled;
			}

			cubeCount = currentCubeAmount;
		}
		return cubeCount;
	}

	/// <summary>
	/// Returns only the excess of used over owned, for example 5 used of 2 owned gives 3; otherwise
	/// it returns 0.
	/// </summary>
	public UInt32 GetCubeSpoiled(CubeTypeID cubeID)
	{
		var cubeCount = 0u;
		if (IsOwned(cubeID))
		{
			var currentCubeAmount = m_CubeCount[cubeID.ID];
			var spoiled = m_SpoilCube[cubeID.ID];
			if (currentCubeAmount < spoiled)
			{
				cubeCount = spoiled - currentCubeAmount;
			}
		}
		return cubeCount;
	}

	public UInt32 GetUsedCount(CubeTypeID cubeID)
	{
		var cubeCount = 0u;
		if (IsOwned(cubeID))
		{
			cubeCount = m_SpoilCube[cubeID.ID];
		}
		return cubeCount;
	}

	/// <summary>
	/// Passes through SpoilCube, which also clears the type's newly seen mark and tells listeners.
	/// </summary>
	public void Consume(CubeTypeID cubeID, UInt32 count)
	{
		SpoilCube(cubeID, (Int32)count);
	}

	public void ConsumeOne(CubeTypeID cubeID)
	{
		Consume(cubeID, 1);
	}

	public void ReleaseOne(CubeTypeID cubeID)
	{
		SpoilCube(cubeID, -1);
	}

	public void ResetUsed()
	{
		// The keys are copied first because writing to a dictionary while enumerating its Keys
		// would invalidate the enumerator.
		var cubeIDs = new List<UInt32>(m_SpoilCube.Keys);
		foreach (var cubeID in cubeIDs)
			m_SpoilCube[cubeID] = 0;
	}

	/// <summary>
	/// A new type starts with a used count of 0 but is not added to the newly seen set, unlike in
	/// SetOwned.
	/// </summary>
	public void AddOwned(CubeTypeID cubeID, UInt32 count)
	{
		if (m_CubeCount.ContainsKey(cubeID.ID))
			m_CubeCount[cubeID.ID] += count;
		else
		{
			m_CubeCount.Add(cubeID.ID, count);
			m_SpoilCube.Add(cubeID.ID, 0);
		}
		m_OnCubeCountChanged(cubeID, GetAvailableCount(cubeID));
	}

	public void SetOwned(CubeTypeID cubeID, UInt32 count)
	{
		m_CubeCount[cubeID.ID] = count;
		// The newly seen set is saved only when the type was not known before.
		if (!m_SpoilCube.ContainsKey(cubeID.ID))
		{
			m_SpoilCube[cubeID.ID] = 0;
			m_NotifiedSpoils.Add(cubeID.ID);
			SerializeNotifiedSpoils();
		}
		m_OnCubeCountChanged(cubeID, GetAvailableCount(cubeID));
	}

	public bool IsOwned(CubeTypeID cubeID)
	{
		if (m_CubeCount.ContainsKey(cubeID.ID))
			return true;
		return false;
	}

	public Dictionary<UInt32, UInt32> GetAvailableCubes()
	{
		var result = new Dictionary<UInt32, UInt32>();
		foreach (var key in m_CubeCount.Keys)
		{
			// Only types with a positive available count go into the result.
			var count = GetAvailableCount((CubeTypeID)key);
			if (count > 0)
				result[key] = count;
		}
		return result;
	}

	void SpoilCube(CubeTypeID cubeID, Int32 amount)
	{
		Int32 spoilCount = (Int32)m_SpoilCube[cubeID.ID];
		spoilCount += amount;

		// Clamps at zero so that releasing an unused cube does not go negative: used 0 plus -1
		// stores 0. The upper bound is the value itself, so positive totals pass through
		// unchanged.
		m_SpoilCube[cubeID.ID] = (uint)Mathf.Clamp(spoilCount, 0, spoilCount);
		// Only consuming clears the newly seen mark; releasing never does.
		if (m_NotifiedSpoils.Contains(cubeID.ID) && amount > 0)
		{
			m_NotifiedSpoils.Remove(cubeID.ID);
			SerializeNotifiedSpoils();
		}
		m_OnCubeCountChanged(cubeID, GetAvailableCount(cubeID));
	}

	void OnDefaultDataReceived(Dictionary<UInt32, UInt32> cubesInventory)
	{
		HideLoadingScreen();

		// The used counts are seeded with a copy of the received dictionary, and
		// OnCubeValueReceived fills in any missing keys with 0.
		m_SpoilCube = new Dictionary<uint, uint>(cubesInventory);
		OnCubeValueReceived(cubesInventory);
		m_ReceivedAction();
		// The queue is emptied only after it has run, so actions queued before loading run exactly
		// once.
		m_ReceivedAction = OnGetDefaultCube;

		DeserializeNotifiedSpoils();
	}

	void DeserializeNotifiedSpoils()
	{
		var request = ServiceRequestFactory.Create<IAnswerable>()
			.SetAnswer(new ServiceAnswer<HashSet<uint>>(OnNotifiedSpoil, m_Error));
		request.Execute();
	}

	void SerializeNotifiedSpoils()
	{
		var request = ServiceRequestFactory.Create<cct>();
		request.Inject(m_NotifiedSpoils);
		request.Execute();
	}

	void OnNotifiedSpoil(HashSet<uint> cubesNotifiedSpoils)
	{
		// Clears and refills the existing set instead of assigning the new one, so a set already
		// returned by GetNewCubeIds sees the loaded IDs.
		m_NotifiedSpoils.Clear();
		m_NotifiedSpoils.UnionWith(cubesNotifiedSpoils);

		// Listeners get the raw owned count here, not the available count.
		foreach (var entry in m_CubeCount)
			m_OnCubeCountChanged(new CubeTypeID(entry.Key), entry.Value);
	}

	void ShowLoadingScreen()
	{
		_cubeLoadingScreen = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517078170));
		_cubeLoadingScreen.name = "Cube Loading Screen";
		_cubeLoadingScreen.SetActive(true);
	}

	void HideLoadingScreen()
	{
		UnityObject.Destroy(_cubeLoadingScreen);
	}

	void Error(ServiceBehaviour behaviour)
	{
		// The retry button shows the loading screen again before rerunning the failed behaviour,
		// so the next answer has a screen to hide.
		var presentationService = new ErrorDialogData(
			behaviour.errorTitle, 
			behaviour.errorBody, 
			StringTableBase<StringTable>.Instance.GetString("RETRY_AGAIN"), 
			behaviour.alternativeText,
			() =>
				{
					ShowLoadingScreen();
					behaviour.MainBehaviour();
				},
			behaviour.Alternative);

		ErrorReporter2.ShowError(presentationService, null, true);
	}

	void OnGetCubesValues(Action callback, Dictionary<uint, uint> cubes)
	{
		HideLoadingScreen();
		OnCubeValueReceived(cubes);

		if (callback != null)
			callback();

		m_ReceivedAction();
		m_ReceivedAction = OnGetUpdatedCubes;
	}

	void OnCubeValueReceived(Dictionary<uint, uint> cubes)
	{
		// Keeps the dictionary from the answer as the owned counts.
		m_CubeCount = cubes;
		foreach (var cube in cubes)
		{
			if (!m_SpoilCube.ContainsKey(cube.Key))
			{
				m_SpoilCube.Add(cube.Key, 0);
				m_NotifiedSpoils.Add(cube.Key);
			}
		}

		// Saves the newly seen set once per answer, even when no type was added.
		SerializeNotifiedSpoils();

		foreach (var cubeData in cubes)
			m_OnCubeCountChanged(new CubeTypeID(cubeData.Key), cubeData.Value);
	}

	static void OnGetDefaultData()
	{
	}

	static void OnGetDefaultCube()
	{
	}

	static void OnGetUpdatedCubes()
	{
	}
}
