/*
 * Decides whether an input may act by keeping one allow/deny table per input category.
 * DisableInput and EnableInput write explicit false or true entries, keyed by the int cast to that
 * category's enum, and IsInputAllowed casts the same int and asks Check. The global mask flag only
 * changes how inputs with no entry are treated: with the mask off they are allowed, and with it on
 * they are blocked. Entries are never removed, so an input keeps its enabled or disabled state
 * until the opposite call.
 */
using System.Collections.Generic;

internal sealed class InputMaskFilter : InputMaskService
{
	private bool _maskEnabled;

	/// <summary>
	/// One table per category, all created empty in the constructor, so every input starts without
	/// an entry.
	/// </summary>
	private Dictionary<EditingInputAxis, bool> _editingInputMask;
	private Dictionary<InputMask.GUIShortcutInputAxis, bool> _shortcutInputMask;
	private Dictionary<InputMask.BuildModeInputActions, bool> _buildModeInputMask;
	private Dictionary<InputMask.WorldSwitchingInputAxis, bool> _worldSwitchingInputMask;
	private Dictionary<InputMask.SimulationInputAction, bool> _simulationInputMask;


	public InputMaskFilter()
	{
		_editingInputMask = new Dictionary<EditingInputAxis, bool>();
		_shortcutInputMask = new Dictionary<InputMask.GUIShortcutInputAxis, bool>();
		_buildModeInputMask = new Dictionary<InputMask.BuildModeInputActions, bool>();
		_worldSwitchingInputMask = new Dictionary<InputMask.WorldSwitchingInputAxis, bool>();
		_simulationInputMask = new Dictionary<InputMask.SimulationInputAction, bool>();
	}

	public bool IsInputAllowed(InputMask.UserInputCategory category, int input)
	{
		switch (category)
		{
			case InputMask.UserInputCategory.EditingInputAxis:
				return Check((EditingInputAxis) input, _editingInputMask);
			case InputMask.UserInputCategory.BuildModeInputAxis:
				return Check((InputMask.BuildModeInputActions) input, _buildModeInputMask);
			case InputMask.UserInputCategory.GUIShortcutInputAxis:
				return Check((InputMask.GUIShortcutInputAxis) input, _shortcutInputMask);
			case InputMask.UserInputCategory.WorldSwitchingInputAxis:
				return Check((InputMask.WorldSwitchingInputAxis) input, _worldSwitchingInputMask);
			case InputMask.UserInputCategory.SimulationInputAxis:
				return Check((InputMask.SimulationInputAction) input, _simulationInputMask);
		}

		// Categories without a table here, including any unhandled enum value, are always allowed
		// whatever the mask says.
		return true;
	}

	/// <summary>
	/// An explicit entry wins over the global mask. Example: with the mask on, an input never
	/// mentioned returns false, one passed to EnableInput returns true and one passed to
	/// DisableInput returns false. With the mask off, the unmentioned input returns true.
	/// </summary>
	bool Check<T>(T key, Dictionary<T, bool> dict)
	{
		if (_maskEnabled && !dict.ContainsKey(key))
			return false;

		if (dict.ContainsKey(key))
			return dict[key];

		return true;
	}

	/// <summary>
	/// Unknown categories are ignored, which matches IsInputAllowed treating them as always
	/// allowed.
	/// </summary>
	public void DisableInput(InputMask.UserInputCategory category, int input)
	{
		switch (category)
		{
			case InputMask.UserInputCategory.EditingInputAxis:
				_editingInputMask[(EditingInputAxis) input] = false;
				break;
			case InputMask.UserInputCategory.BuildModeInputAxis:
				_buildModeInputMask[(InputMask.BuildModeInputActions) input] = false;
				break;
			case InputMask.UserInputCategory.GUIShortcutInputAxis:
				_shortcutInputMask[(InputMask.GUIShortcutInputAxis) input] = false;
				break;
			case InputMask.UserInputCategory.WorldSwitchingInputAxis:
				_worldSwitchingInputMask[(InputMask.WorldSwitchingInputAxis) input] = false;
				break;
			case InputMask.UserInputCategory.SimulationInputAxis:
				_simulationInputMask[(InputMask.SimulationInputAction) input] = false;
				break;
		}
	}

	public void EnableInput(InputMask.UserInputCategory category, int input)
	{
		switch (category)
		{
			case InputMask.UserInputCategory.EditingInputAxis:
				_editingInputMask[(EditingInputAxis) input] = true;
				break;
			case InputMask.UserInputCategory.BuildModeInputAxis:
				_buildModeInputMask[(InputMask.BuildModeInputActions) input] = true;
				break;
			case InputMask.UserInputCategory.GUIShortcutInputAxis:
				_shortcutInputMask[(InputMask.GUIShortcutInputAxis) input] = true;
				break;
			case InputMask.UserInputCategory.WorldSwitchingInputAxis:
				_worldSwitchingInputMask[(InputMask.WorldSwitchingInputAxis) input] = true;
				break;
			case InputMask.UserInputCategory.SimulationInputAxis:
				_simulationInputMask[(InputMask.SimulationInputAction) input] = true;
				break;
		}
	}

	/// <summary>
	/// Turning the mask on keeps all existing entries; it only makes inputs that have no entry in
	/// their category's table blocked.
	/// </summary>
	public void SetGlobalMask(bool maskOn)
	{
		//input is only masked when it is false
		_maskEnabled = maskOn;
	}
}
