/*
 * Mutable fields: the levels start null, while difference and lastTimeChanged start at their
 * MaxValue.
 */
using System;

sealed class RateLimitState
{
	public int? minimumLevel;
	public int? maximumLevel;
	public TimeSpan difference = TimeSpan.MaxValue;
	public DateTime lastTimeChanged = DateTime.MaxValue;
	public int? alwl;
	public bool hasProgress;
}
