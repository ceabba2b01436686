/*
 * Turns each frame's button and axis reads from the InputSystem singleton into one
 * EditingInputState and passes it to every subscribed editing handler. Handlers join or leave
 * through AddComponent and RemoveComponent, which attach their HandleEditingInput to a private
 * event. Each ProcessMouseInput call first checks the purchase flow's mode, then resets the axes,
 * sets the directly read axes in ReadEditingAxes, applies the button-up bindings table, and
 * finally raises the event. Most axes are gated by InputMaskService, with the axis number as the
 * mask index.
 */
using System;
using System.Collections.Generic;
using InputMask;
using Svelto.ES.Legacy;
using Svelto.IoC;
using UnityEngine;

internal sealed class PurchaseInputHandler : IComponent, IInputHandler2
{
	/// <summary>
	/// Filled by the IoC container; the getter is private, so only this class queries the mask.
	/// </summary>
	[Inject]
	internal InputMaskService UserInputMask
	{
		private get
		{
			return this.userInputMask;
		}
		set
		{
			this.userInputMask = value;
		}
	}

	public void AddComponent(IEditingHandler handler)
	{
		// Handlers of any other type are ignored without error.
		if (handler is IEditingInputHandler)
		{
			this.onEditingInput += (handler as IEditingInputHandler).HandleEditingInput;
		}
	}

	public void RemoveComponent(IEditingHandler handler)
	{
		if (handler is IEditingInputHandler)
		{
			// Removing a handler that was never added leaves the event unchanged.
			this.onEditingInput -= (handler as IEditingInputHandler).HandleEditingInput;
		}
	}

	public PurchaseInputHandler(IPurchaseFlow purchaseFlow)
	{
		this.purchaseFlow = purchaseFlow;
		this.inputState = new EditingInputState();
		// The bindings table is built once here; duplicate keys would make Dictionary.Add throw.
		this.BuildAxisBindings();
	}

	/// <summary>
	/// The empty delegate lets the event be raised with no subscribers without a null check.
	/// </summary>
	private event Action<EditingInputState> onEditingInput = delegate { };

	private void BuildAxisBindings()
	{
		this.axisBindings = new Dictionary<string, int>();
		// Each value is an EditingInputAxis number, used both as the axis to set and as the index
		// passed to the input mask.
		this.axisBindings.Add(ObfuscatedStrings.GetString(1517081059), 1);
		this.axisBindings.Add(ObfuscatedStrings.GetString(1517081046), 2);
		this.axisBindings.Add(ObfuscatedStrings.GetString(1517081022), 8);
		this.axisBindings.Add(ObfuscatedStrings.GetString(1517080997), 9);
		this.axisBindings.Add(ObfuscatedStrings.GetString(1517080972), 10);
		this.axisBindings.Add(ObfuscatedStrings.GetString(1517063827), 11);
		this.axisBindings.Add(ObfuscatedStrings.GetString(1517080959), 12);
		this.axisBindings.Add(ObfuscatedStrings.GetString(1517080936), 13);
		this.axisBindings.Add(ObfuscatedStrings.GetString(1517080914), 14);
	}

	public void ProcessMouseInput()
	{
		// Returning here skips the reset and the event, so handlers get no state on this call.
		if (this.purchaseFlow.GetMode() == Mode.LockNoKeyInput)
		{
			return;
		}
		// Direct reads run before the bindings loop, so the loop wins where both touch one axis,
		// as with axes 13 and 14.
		this.inputState.ResetAxes();
		this.ReadEditingAxes();
		using (Dictionary<string, int>.Enumerator enumerator = this.axisBindings.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, int> binding = enumerator.Current;
				if (InputSystem.GetInstance().GetButtonUp(binding.Key))
				{
					// Mathf.Sign gives -1 for negative input and 1 otherwise: -0.3 becomes -1, and
					// 0 becomes 1.
					float input = InputSystem.GetInstance().GetAxis(binding.Key);
					if (!this.UserInputMask.IsInputAllowed(UserInputCategory.EditingInputAxis, binding.Value))
					{
						// A masked axis is forced to 0 instead of keeping any value set earlier in
						// this call.
						this.inputState.SetAxis((EditingInputAxis)binding.Value, 0f);
					}
					else
					{
						this.inputState.SetAxis((EditingInputAxis)binding.Value, Mathf.Sign(input));
					}
				}
			}
		}
		this.onEditingInput(this.inputState);
	}

	private void ReadEditingAxes()
	{
		// A fresh press sets rotation to 1; while the button is not held, the raw axis value is
		// passed through unchanged.
		if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517080897)))
		{
			if (this.UserInputMask.IsInputAllowed(UserInputCategory.EditingInputAxis, 0))
			{
				this.inputState.SetAxis(EditingInputAxis.ROTATE_CUBE, 1f);
			}
		}
		else if (!InputSystem.GetInstance().GetButton(ObfuscatedStrings.GetString(1517080897)) && this.UserInputMask.IsInputAllowed(UserInputCategory.EditingInputAxis, 0))
		{
			float value = InputSystem.GetInstance().GetAxis(ObfuscatedStrings.GetString(1517080897));
			this.inputState.SetAxis(EditingInputAxis.ROTATE_CUBE, value);
		}
		// Mirror-line movement is not masked; if both keys go down in the same frame, the first
		// check wins with -1.
		if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517080883)))
		{
			this.inputState.SetAxis(EditingInputAxis.MOVE_MIRROR_LINE, -1f);
		}
		else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517080855)))
		{
			this.inputState.SetAxis(EditingInputAxis.MOVE_MIRROR_LINE, 1f);
		}
		// For each nudge pair the positive key is checked first, so pressing both yields +1.
		if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517080820)))
		{
			if (this.UserInputMask.IsInputAllowed(UserInputCategory.EditingInputAxis, 4))
			{
				this.inputState.SetAxis(EditingInputAxis.NUDGE_ROBOT_X, 1f);
			}
		}
		else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517080803)) && this.UserInputMask.IsInputAllowed(UserInputCategory.EditingInputAxis, 4))
		{
			this.inputState.SetAxis(EditingInputAxis.NUDGE_ROBOT_X, -1f);
		}
		if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517080777)))
		{
			if (this.UserInputMask.IsInputAllowed(UserInputCategory.EditingInputAxis, 5))
			{
				this.inputState.SetAxis(EditingInputAxis.NUDGE_ROBOT_Y, 1f);
			}
		}
		else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517080757)) && this.UserInputMask.IsInputAllowed(UserInputCategory.EditingInputAxis, 5))
		{
			this.inputState.SetAxis(EditingInputAxis.NUDGE_ROBOT_Y, -1f);
		}
		if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517080739)))
		{
			if (this.UserInputMask.IsInputAllowed(UserInputCategory.EditingInputAxis, 6))
			{
				this.inputState.SetAxis(EditingInputAxis.NUDGE_ROBOT_Z, 1f);
			}
		}
		else if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517080708)) && this.UserInputMask.IsInputAllowed(UserInputCategory.EditingInputAxis, 6))
		{
			this.inputState.SetAxis(EditingInputAxis.NUDGE_ROBOT_Z, -1f);
		}
		// Uses GetButton, so the multiplier stays at 1 for as long as the button is held, and no
		// mask applies.
		if (InputSystem.GetInstance().GetButton(ObfuscatedStrings.GetString(1517080690)))
		{
			this.inputState.SetAxis(EditingInputAxis.MULTIPLIER, 1f);
		}
		// Both keys also appear in the bindings table, so the loop later overwrites these values.
		if (InputSystem.GetInstance().GetButtonUp(ObfuscatedStrings.GetString(1517080936)) && this.UserInputMask.IsInputAllowed(UserInputCategory.EditingInputAxis, 13))
		{
			this.inputState.SetAxis(EditingInputAxis.TOGGLE_ADVANCED_ROBOT_INFO, 1f);
		}
		if (InputSystem.GetInstance().GetButtonUp(ObfuscatedStrings.GetString(1517080914)) && this.UserInputMask.IsInputAllowed(UserInputCategory.EditingInputAxis, 14))
		{
			this.inputState.SetAxis(EditingInputAxis.TOGGLE_CENTER_OF_MASS, 1f);
		}
	}

	private Dictionary<string, int> axisBindings;

	/// <summary>
	/// The same instance is passed to every handler on each call.
	/// </summary>
	private EditingInputState inputState;

	private InputMaskService userInputMask;

	private IPurchaseFlow purchaseFlow;
}
