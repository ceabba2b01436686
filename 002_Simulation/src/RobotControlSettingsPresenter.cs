/*
 * Keeps per-robot control settings, shows them for the selected robot and pushes changes to the
 * server. LoadSettings fills a map from the loaded item slots. ShowSettings picks a robot's entry,
 * replacing missing or unrecognised ones with defaults, and displays it. SaveSettings reads the
 * view back and sends only when something differs. currentSettings is usually the same object as
 * the map entry for currentRobotId, so edits through either are shared.
 */
using System;
using System.Collections.Generic;
using Mothership;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class RobotControlSettingsPresenter : IInjectionListener
{
	private uint currentRobotId;

	private ControlSettings currentSettings = new ControlSettings();

	private Dictionary<uint, ControlSettings> settingsByRobot = new Dictionary<uint, ControlSettings>();

	/// <summary>
	/// Dropdown labels. A label's index in this list is cast straight to ControlType in
	/// SaveSettings, so the order of the two Add calls must match the enum.
	/// </summary>
	private List<string> controlTypeNames = new List<string>();

	private IServiceRequestFactory requestFactory;

	private LegacyPlayerChecker inputDetector;

	private ProfileStore selectionEvents;

	private RobotSettingsView settingsView;

	public RobotControlSettingsPresenter()
	{
	}

	void IInjectionListener.OnDependenciesInjected()
	{
		this.SelectionEvents.fpk(new Action<uint>(this.ShowSettings));
		this.SelectionEvents.AddSlotsLoadedListener(new Action<FasterList<ItemSlotData>>(this.LoadSettings));
	}

	[Inject]
	internal IServiceRequestFactory RequestFactory
	{
		private get
		{
			return this.requestFactory;
		}
		set
		{
			this.requestFactory = value;
		}
	}

	[Inject]
	internal LegacyPlayerChecker InputDetector
	{
		private get
		{
			return this.inputDetector;
		}
		set
		{
			this.inputDetector = value;
		}
	}

	[Inject]
	internal ProfileStore SelectionEvents
	{
		private get
		{
			return this.selectionEvents;
		}
		set
		{
			this.selectionEvents = value;
		}
	}

	private RobotSettingsView GetSettingsView()
	{
		return this.settingsView;
	}

	public void SetSettingsView(RobotSettingsView view)
	{
		this.settingsView = view;
	}

	public void LoadSettings(FasterList<ItemSlotData> slots)
	{
		// Dictionary.Add throws on a repeated slot id, so slot ids must be unique.
		this.settingsByRobot.Clear();
		for (int i = 0; i < slots.Count; i++)
		{
			this.settingsByRobot.Add(slots[i].id, slots[i].controls);
		}
		// Refreshes the view for the slot that is current after the reload.
		this.ShowSettings(this.SelectionEvents.GetCurrentSlot());
	}

	public void PopulateSettingsMenu()
	{
		this.controlTypeNames.Clear();
		this.controlTypeNames.Add(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517044140)));
		this.controlTypeNames.Add(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517044115)));
		this.GetSettingsView().InitialiseControlDropDownSettings(this.controlTypeNames, this.currentSettings.controlType);
		this.GetSettingsView().InitialiseVerticalStrafingCheckbox(this.currentSettings.verticalStrafing);
	}

	public void ShowSettings(uint robotId)
	{
		this.SelectRobot(robotId);
		this.GetSettingsView().ShowSettingsMenu(this.currentSettings);
	}

	private void SelectRobot(uint robotId)
	{
		this.currentRobotId = robotId;
		// A miss leaves currentSettings null, but the || short-circuits so that null is never
		// read. A stored control type other than keyboard or camera is also replaced.
		if (!this.settingsByRobot.TryGetValue(robotId, out this.currentSettings) || (this.currentSettings.controlType != ControlType.KeyboardControl && this.currentSettings.controlType != ControlType.CameraControl))
		{
			this.CreateDefaultSettings();
		}
	}

	private void CreateDefaultSettings()
	{
		ControlSettings controlSettings = new ControlSettings();
		// Legacy players default to keyboard control and others to camera control; the default is
		// saved on the server at once.
		controlSettings.controlType = ((!this.InputDetector.IsLegacyPlayer()) ? ControlType.CameraControl : ControlType.KeyboardControl);
		controlSettings.verticalStrafing = false;
		this.settingsByRobot[this.currentRobotId] = controlSettings;
		this.currentSettings = controlSettings;
		this.SendSettings();
	}

	public void SaveSettings()
	{
		int num = this.IndexOfControlType(this.GetSettingsView().controlTypeSelection);
		ControlType controlType = (ControlType)num;
		bool verticalStrafingSelection = this.GetSettingsView().verticalStrafingSelection;
		// Sends only when the robot has no entry yet or either choice differs. Example: with
		// camera control and no strafing stored, and the view still showing the same, nothing is
		// sent and the menu is only hidden.
		if (!this.settingsByRobot.ContainsKey(this.currentRobotId) || controlType != this.settingsByRobot[this.currentRobotId].controlType || verticalStrafingSelection != this.settingsByRobot[this.currentRobotId].verticalStrafing)
		{
			this.currentSettings.controlType = (ControlType)num;
			this.currentSettings.verticalStrafing = verticalStrafingSelection;
			if (!this.settingsByRobot.ContainsKey(this.currentRobotId))
			{
				// Stores currentSettings itself, so the two assignments below write to that same
				// object.
				this.settingsByRobot[this.currentRobotId] = this.currentSettings;
			}
			this.settingsByRobot[this.currentRobotId].controlType = controlType;
			this.settingsByRobot[this.currentRobotId].verticalStrafing = verticalStrafingSelection;
			this.SendSettings();
		}
		this.GetSettingsView().HideSettingsMenu();
	}

	private void SendSettings()
	{
		// The request carries the robot id with currentSettings; its answer only logs success or
		// failure and does not change local state.
		bco request = this.RequestFactory.Create<bco, ControlBinding>(new ControlBinding(this.currentRobotId, this.currentSettings));
		request.SetAnswer(new ServiceAnswer<ControlSettings>(delegate(ControlSettings _)
		{
			Utility.Console.Log(ObfuscatedStrings.GetString(1517044055));
		}, delegate(ServiceBehaviour _)
		{
			Utility.Console.Log(ObfuscatedStrings.GetString(1517044076));
		}));
		request.Execute();
	}

	private int IndexOfControlType(string name)
	{
		for (int i = 0; i < this.controlTypeNames.Count; i++)
		{
			if (this.controlTypeNames[i] == name)
			{
				return i;
			}
		}
		// An unknown label, or an empty list when PopulateSettingsMenu has not run, maps to index
		// 0.
		return 0;
	}
}
