/*
 * Sends one throttled telemetry beat the first time any input has a nonzero vertical or horizontal
 * axis. The flag is static, so this happens at most once across all instances, and Reset leaves it
 * set.
 */
using Svelto.ES.Legacy;
using UnityEngine;

internal sealed class CharacterInputHandler : Svelto.ES.Legacy.IComponent, ICharacterInputListener, IEditingHandler
{
	public CharacterInputHandler()
	{
	}

	static CharacterInputHandler()
	{
	}

	public void HandleCharacterInput(CharacterInputArgs input)
	{
		if (!CharacterInputHandler.hasReportedMovement)
		{
			if (input[CharacterInputAxis.VERTICAL] != 0f || input[CharacterInputAxis.HORIZONTAL] != 0f)
			{
				Telemetry.LogThrottledBeat();
				CharacterInputHandler.hasReportedMovement = true;
			}
		}
	}

	public void Reset()
	{
	}

	private static bool hasReportedMovement = false;
}
