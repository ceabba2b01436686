/*
 * Runs world-switch listeners in waves ordered by priority. Add and Remove place each listener in
 * a fade-in or fade-out list according to its FadeIn flag. On each switch, the fade-in list starts
 * at once on the task runner, while the fade-out list is queued among the switch service's own
 * tasks. Listeners of equal priority execute together, and the next wave waits for the longest
 * Duration in the current one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.ES.Legacy;
using Svelto.Tasks;
using UnityEngine;

internal sealed class GameTransitionEngine : IEngine
{
	public GameTransitionEngine(WorldSwitchService worldSwitch)
	{
		this.fadeOutCommands = new List<IWorldSwitchListener>();
		this.fadeInCommands = new List<IWorldSwitchListener>();
		this.worldSwitch = worldSwitch;
		worldSwitch.AddWorldSwitchListener(delegate(WorldSwitchMode mode)
		{
			TaskRunner.Instance.Run(this.RunCommands(this.fadeInCommands, mode));
			this.worldSwitch.GetWorldSwitchTasks().Add(this.RunCommands(this.fadeOutCommands, mode));
		});
	}

	public Type[] AcceptedComponents()
	{
		return new Type[]
		{
			typeof(IWorldSwitchListener)
		};
	}

	public void Add(IComponent obj)
	{
		if (!(obj as IWorldSwitchListener).FadeIn)
		{
			this.fadeOutCommands.Add(obj as IWorldSwitchListener);
		}
		else
		{
			this.fadeInCommands.Add(obj as IWorldSwitchListener);
		}
	}

	public void Remove(IComponent obj)
	{
		if (!(obj as IWorldSwitchListener).FadeIn)
		{
			this.fadeOutCommands.Remove(obj as IWorldSwitchListener);
		}
		else
		{
			this.fadeInCommands.Remove(obj as IWorldSwitchListener);
		}
	}

	private IEnumerator RunCommands(List<IWorldSwitchListener> commands, WorldSwitchMode mode)
	{
		// Finds the lowest and highest priority. With an empty list both stay 0, so a single empty
		// wave passes without waiting.
		int minPriority = 0;
		int maxPriority = 0;
		if (commands.Count > 0)
		{
			minPriority = (maxPriority = commands[0].Priority);
		}
		using (List<IWorldSwitchListener>.Enumerator enumerator = commands.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				IWorldSwitchListener gameTransitionCommand = enumerator.Current;
				minPriority = Mathf.Min(gameTransitionCommand.Priority, minPriority);
				maxPriority = Mathf.Max(gameTransitionCommand.Priority, maxPriority);
			}
		}
		int currentPriority = minPriority;
		float maxDuration;
		// Every integer between the bounds is visited, and unused priorities pass without a wait.
		// Example: priorities 0 (1.5s), 0 (0.5s) and 2 run both 0s, wait 1.5s, skip 1, then run 2.
		while (currentPriority <= maxPriority)
		{
			maxDuration = 0f;
			using (List<IWorldSwitchListener>.Enumerator enumerator2 = commands.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					IWorldSwitchListener gameTransitionCommand2 = enumerator2.Current;
					if (gameTransitionCommand2.Priority == currentPriority)
					{
						maxDuration = Mathf.Max(gameTransitionCommand2.Duration, maxDuration);
						gameTransitionCommand2.Execute(mode);
					}
				}
			}
			if (maxDuration > 0f)
			{
				yield return new WaitForSecondsEnumerator(maxDuration);
			}
			currentPriority++;
		}
		yield break;
	}

	private WorldSwitchService worldSwitch;

	private List<IWorldSwitchListener> fadeOutCommands;

	private List<IWorldSwitchListener> fadeInCommands;
}
