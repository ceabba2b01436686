/*
 * Serializable holder of a single bottom margin, 50 by default.
 */
using System;
using UnityEngine;

[Serializable]
internal sealed class BattleQueueChatStyle {
	public int bottomMargin = 50;
}
