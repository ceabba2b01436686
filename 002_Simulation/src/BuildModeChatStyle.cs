/*
 * Serializable holder of a low-resolution threshold plus high- and low-resolution bottom margins.
 */
using System;
using UnityEngine;

[Serializable]
internal sealed class BuildModeChatStyle {
	public int horizontalLowResThreshold = 1000;
	public int highResBottomMargin = 40;
	public int lowResBottomMargin = 100;
}
