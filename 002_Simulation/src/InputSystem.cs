using System;
using System.Collections.Generic;
using Rewired;

internal sealed class InputSystem
{
	private static InputSystem _instance;

	private readonly List<Action> _controllerConnectedListeners = new List<Action>();

	private readonly List<Action> _controllerDisconnectedListeners = new List<Action>();

	private int _joystickCount;

	private InputSystem()
	{
		_joystickCount = GetPlayer().controllers.Joysticks.Count;
	}

	public static InputSystem GetInstance()
	{
		if (_instance == null)
		{
			_instance = new InputSystem();
		}
		_instance.CheckControllers();
		return _instance;
	}

	public bool GetButton(string actionName)
	{
		return GetPlayer().GetButton(actionName);
	}

	public bool GetButtonDown(string actionName)
	{
		return GetPlayer().GetButtonDown(actionName);
	}

	public bool GetButtonUp(string actionName)
	{
		return GetPlayer().GetButtonUp(actionName);
	}

	public float GetAxis(string actionName)
	{
		return GetPlayer().GetAxis(actionName);
	}

	public bool IsEnabled(string categoryName)
	{
		InputMapCategory category = ReInput.mapping.GetMapCategory(categoryName);
		if (category == null)
		{
			return false;
		}
		IList<ControllerMap> maps = GetPlayer().controllers.maps.AllMaps;
		for (int i = 0; i < maps.Count; i++)
		{
			if (maps[i].categoryId == category.id && maps[i].enabled)
			{
				return true;
			}
		}
		return false;
	}

	public string GetBindingLabel(string actionName)
	{
		IList<InputAction> actions = ReInput.mapping.Actions;
		for (int i = 0; i < actions.Count; i++)
		{
			if (actions[i].name != actionName)
			{
				continue;
			}
			Player player = GetPlayer();
			IList<ControllerMap> maps = player.controllers.maps.AllMaps;
			for (int j = 0; j < maps.Count; j++)
			{
				ActionElementMap[] elementMaps = maps[j].GetElementMapsWithAction(actions[i].id);
				if (elementMaps.Length == 0)
				{
					continue;
				}
				ActionElementMap elementMap = elementMaps[0];
				if (maps[j].controllerType == ControllerType.Keyboard)
				{
					return elementMap.keyCode.ToString();
				}
				Controller controller = (maps[j].controllerType == ControllerType.Mouse) ? player.controllers.Mouse : FindJoystick(player, maps[j].controllerId);
				if (controller != null)
				{
					IList<ControllerElementIdentifier> identifiers = controller.ElementIdentifiers;
					for (int k = 0; k < identifiers.Count; k++)
					{
						if (identifiers[k].id == elementMap.elementIdentifierId)
						{
							return identifiers[k].name;
						}
					}
				}
			}
		}
		return string.Empty;
	}

	public void AddControllerConnectedListener(Action listener)
	{
		_controllerConnectedListeners.Add(listener);
	}

	public void AddControllerDisconnectedListener(Action listener)
	{
		_controllerDisconnectedListeners.Add(listener);
	}

	public void RemoveControllerConnectedListener(Action listener)
	{
		_controllerConnectedListeners.Remove(listener);
	}

	public void RemoveControllerDisconnectedListener(Action listener)
	{
		_controllerDisconnectedListeners.Remove(listener);
	}

	private void CheckControllers()
	{
		int count = GetPlayer().controllers.Joysticks.Count;
		if (count == _joystickCount)
		{
			return;
		}
		List<Action> listeners = new List<Action>((count > _joystickCount) ? _controllerConnectedListeners : _controllerDisconnectedListeners);
		_joystickCount = count;
		for (int i = 0; i < listeners.Count; i++)
		{
			listeners[i]();
		}
	}

	private static Joystick FindJoystick(Player player, int controllerId)
	{
		IList<Joystick> joysticks = player.controllers.Joysticks;
		for (int i = 0; i < joysticks.Count; i++)
		{
			if (joysticks[i].id == controllerId)
			{
				return joysticks[i];
			}
		}
		return null;
	}

	private static Player GetPlayer()
	{
		return ReInput.players.GetPlayer(0);
	}
}
