using System;
using System.Collections.Generic;
using Mothership;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class ProfileStore
{
	private readonly Dictionary<uint, ItemSlotData> _slots = new Dictionary<uint, ItemSlotData>();
	private readonly List<uint> _savedCubes = new List<uint>();
	private readonly List<MothershipPropActivator> _propActivators = new List<MothershipPropActivator>();
	private uint _currentSlot;
	private uint _playerId;
	private uint _clanId;
	private uint _pendingChanges;
	private uint _teamSize = 1u;
	private bool _screenShown;
	private bool _screenEnabled = true;
	private Vector3 _garageCameraPosition;
	private Vector3 _garageCameraTarget;
	private Action<string> _onPlayerName;
	private Action _onClanChanged;
	private Action<uint> _onClanId;
	private Action<ItemSlotData> _onSlotData;
	private Action<uint> _onRobotSelected;
	private Action _onStartBuilding;
	private Action<uint> _onFinishedBuilding;
	private Action<FasterList<ItemSlotData>> _onSlotsLoaded;

	[Inject]
	internal IServiceRequestFactory RequestFactory { private get; set; }

	public uint GetPlayerId()
	{
		return _playerId;
	}

	public string GetRobotName()
	{
		ItemSlotData slot;
		return _slots.TryGetValue(_currentSlot, out slot) ? slot.displayName : string.Empty;
	}

	public uint GetPendingChangeCount()
	{
		return _pendingChanges;
	}

	public void ResetPendingChanges()
	{
		_pendingChanges = 0u;
	}

	public List<uint> GetSavedCubes()
	{
		return _savedCubes;
	}

	public void SetGarageCameraPosition(Vector3 position)
	{
		_garageCameraPosition = position;
	}

	public void SetGarageCameraTarget(Vector3 target)
	{
		_garageCameraTarget = target;
	}

	public void AddPlayerNameListener(Action<string> listener)
	{
		_onPlayerName += listener;
	}

	public void RemovePlayerNameListener(Action<string> listener)
	{
		_onPlayerName -= listener;
	}

	public void AddClanChangedListener(Action listener)
	{
		_onClanChanged += listener;
	}

	public void RemoveClanChangedListener(Action listener)
	{
		_onClanChanged -= listener;
	}

	public void AddClanIdListener(Action<uint> listener)
	{
		_onClanId += listener;
	}

	public void RemoveClanIdListener(Action<uint> listener)
	{
		_onClanId -= listener;
	}

	public uint GetClanId()
	{
		return _clanId;
	}

	public void RefreshSlots(Action onDone = null)
	{
		RequestFactory.Create<ITaskCompletion>().SetAnswer(new ServiceAnswer<SpawnSnapshot>(snapshot =>
		{
			_slots.Clear();
			for (int i = 0; i < snapshot.entries.Count; i++)
			{
				AddSlot(snapshot.entries[i]);
			}
			_currentSlot = snapshot.seed;
			if (_onSlotsLoaded != null)
			{
				_onSlotsLoaded(snapshot.entries);
			}
			foreach (ItemSlotData slot in _slots.Values)
			{
				if (_onSlotData != null)
				{
					_onSlotData(slot);
				}
			}
			if (onDone != null)
			{
				onDone();
			}
		}, ErrorReporter2.ShowError)).Execute();
	}

	public uint GetCurrentSlot()
	{
		return _currentSlot;
	}

	public void SetCurrentSlot(uint slotId)
	{
		_currentSlot = slotId;
	}

	public void LoadSlotData()
	{
		uint slotId = _currentSlot;
		RequestFactory.Create<cqg, UintValueHolder>(new UintValueHolder(slotId)).SetAnswer(new ServiceAnswer<UintValueHolder>(selected =>
		{
			ItemSlotData slot;
			if (_slots.TryGetValue(slotId, out slot) && _onSlotData != null)
			{
				_onSlotData(slot);
			}
		}, ErrorReporter2.ShowError)).Execute();
	}

	public void RefreshView()
	{
		string name = GetRobotName();
		foreach (MothershipPropActivator activator in _propActivators)
		{
			activator.SetGarageNameAndBay(name, _currentSlot);
		}
	}

	public void NotifySlotChanged()
	{
		if (_onRobotSelected != null)
		{
			_onRobotSelected(_currentSlot);
		}
	}

	public bool TrySetSlotName(string name)
	{
		ItemSlotData slot;
		if (string.IsNullOrEmpty(name) || !_slots.TryGetValue(_currentSlot, out slot) || slot.displayName == name)
		{
			return false;
		}
		slot.displayName = name;
		_pendingChanges++;
		RefreshView();
		return true;
	}

	public void AddSlotDataListener(Action<ItemSlotData> listener)
	{
		_onSlotData += listener;
	}

	public void AddSlotsLoadedListener(Action<FasterList<ItemSlotData>> listener)
	{
		_onSlotsLoaded += listener;
	}

	public bool CanBuySlot()
	{
		foreach (ItemSlotData slot in _slots.Values)
		{
			if (slot.isLocked)
			{
				return false;
			}
		}
		return true;
	}

	public void AddSlot(ItemSlotData slot)
	{
		_slots[slot.id] = slot;
	}

	public void RefreshCurrentSlot()
	{
		LoadSlotData();
		RefreshView();
	}

	public void fsx(Action onReloaded)
	{
		LoadSlotData();
		if (onReloaded != null)
		{
			onReloaded();
		}
	}

	public void fsg(bool enabled)
	{
		_screenEnabled = enabled;
	}

	public ScreenOpenResult fse()
	{
		if (!_screenEnabled)
		{
			return ScreenOpenResult.Fail;
		}
		_screenShown = true;
		return ScreenOpenResult.jwr;
	}

	public bool fsf()
	{
		if (!_screenShown)
		{
			return false;
		}
		_screenShown = false;
		return true;
	}

	public bool fsr()
	{
		return _screenShown;
	}

	public void fpk(Action<uint> listener)
	{
		_onRobotSelected += listener;
	}

	public uint frp()
	{
		return _teamSize;
	}

	public void subscribe(MothershipPropActivator propActivator)
	{
		_propActivators.Add(propActivator);
	}

	public void AddStartBuildingListener(Action listener)
	{
		_onStartBuilding += listener;
	}

	public void RemoveStartBuildingListener(Action listener)
	{
		_onStartBuilding -= listener;
	}

	public void AddFinishedBuildingListener(Action<uint> listener)
	{
		_onFinishedBuilding += listener;
	}

	public void RemoveFinishedBuildingListener(Action<uint> listener)
	{
		_onFinishedBuilding -= listener;
	}
}
