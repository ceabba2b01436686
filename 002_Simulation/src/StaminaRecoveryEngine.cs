/*
 * Lets the local player step their overclocker progress up or down with two input axes, one step
 * per press. OnInput is attached to each IInputHandler component and reads axes 21 and 22.
 * inputHeld blocks repeats until both axes return to zero.
 */
using System;
using Svelto.ES.Legacy;
using Svelto.IoC;

internal sealed class StaminaRecoveryEngine : IEngine
{
	public static int MaxLevel = 14;

	private bool inputHeld;

	private OverclockerService overclockerService;

	private TargetingService targetingService;

	[Inject]
	private OverclockerService Overclocker
	{
		get
		{
			return overclockerService;
		}
		set
		{
			overclockerService = value;
		}
	}

	[Inject]
	private TargetingService Targeting
	{
		get
		{
			return targetingService;
		}
		set
		{
			targetingService = value;
		}
	}

	public Type[] AcceptedComponents()
	{
		return new Type[1] { typeof(IInputHandler) };
	}

	public void Add(IComponent component)
	{
		if (component is IInputHandler)
		{
			(component as IInputHandler).AddCharacterInputCallback(OnInput);
		}
	}

	public void Remove(IComponent component)
	{
		if (component is IInputHandler)
		{
			(component as IInputHandler).RemoveCharacterInputCallback(OnInput);
		}
	}

	private void OnInput(CharacterInputArgs input)
	{
		float increase = input.axisValues[21];
		float decrease = input.axisValues[22];
		// If both axes are positive, the increase axis wins.
		if (increase > 0f)
		{
			if (!inputHeld)
			{
				int level = Overclocker.GetLevelIndex(Targeting.GetLocalPlayerId());
				if (level < MaxLevel)
				{
					// Example: at level index 3, progress becomes threshold(3) + 1. At or above
					// MaxLevel nothing is sent, but the press still counts as held.
					float progress = Overclocker.GetLevelThreshold(level) + 1f;
					Overclocker.UpdateProgress(Targeting.GetLocalPlayerId(), progress, true);
				}
				inputHeld = true;
			}
		}
		else if (decrease > 0f)
		{
			if (!inputHeld)
			{
				int level = Overclocker.GetLevelIndex(Targeting.GetLocalPlayerId());
				// Example: at level index 5, progress becomes threshold(3) + 1. Below index 2 the
				// progress resets to 0.
				int targetLevel = level - 2;
				float progress = 0f;
				if (targetLevel >= 0)
				{
					progress = Overclocker.GetLevelThreshold(targetLevel) + 1f;
				}
				Overclocker.UpdateProgress(Targeting.GetLocalPlayerId(), progress, true);
				inputHeld = true;
			}
		}
		else
		{
			inputHeld = false;
		}
	}
}
