/*
 * Per-player match stats record; teamId stays -1 until set, and each record starts with its own
 * empty stat dictionary.
 */
using System.Collections.Generic;

internal sealed class InGameStatsRecord
{
	public string playerName;
	public int score;
	public bool isAlive;
	public bool isReady;
	public int teamId = -1;
	public Dictionary<InGameStatId, uint> statValues = new Dictionary<InGameStatId, uint>();
}
