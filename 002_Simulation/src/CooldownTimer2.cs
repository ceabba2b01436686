/*
 * Counts elapsed time toward a fixed duration of 4 and raises completed once, when Advance first
 * reaches it. Later Advance calls do nothing, and finished is never cleared.
 */
using System;
using UnityEngine;

internal sealed class CooldownTimer2
{
	private float elapsed;

	private float duration = 4f;

	private bool finished;

	private Action completed;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void AddCompleted(Action a)
	{
		this.completed = (Action)Delegate.Combine(this.completed, a);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void RemoveCompleted(Action a)
	{
		this.completed = (Action)Delegate.Remove(this.completed, a);
	}

	public float GetElapsed()
	{
		return this.elapsed;
	}

	public float GetDuration()
	{
		return this.duration;
	}

	public bool IsFinished()
	{
		return this.finished;
	}

	public void Advance(float a)
	{
		if (this.elapsed < this.duration)
		{
			this.elapsed += a;
			if (this.elapsed >= this.duration)
			{
				this.finished = true;
				if (this.completed != null)
				{
					this.completed();
				}
			}
		}
	}

	/// <summary>
	/// Subtracts only from the fractional part and clamps at the whole number: 2.7 rewound by 0.5
	/// is 2.2, and by 1 it is 2.0.
	/// </summary>
	public void Rewind(float a)
	{
		int num = (int)this.elapsed;
		float num2 = this.elapsed - (float)num;
		num2 -= a;
		if (num2 < 0f)
		{
			num2 = 0f;
		}
		this.elapsed = num2 + (float)num;
	}

	public void FloorElapsed()
	{
		this.elapsed = Mathf.Floor(this.elapsed);
	}
}
