/*
 * Serializable visibility activation settings: viewport find and lose tolerances, lower and upper
 * camera inactivity distances, and a maximum activity distance.
 */
using UnityEngine;
using System;

namespace Simulation
{
	[Serializable]
	sealed class ScriptsOnVisibilitySettings
	{
		public float findViewportTolerance = 0.2f;
		public float loseViewportTolerance = 0.1f;

		public float cameraLowerInactivityDistance = 45.0f;
		public float cameraUpperInactivityDistance = 50.0f;

		public float maxCameraActivityDistance = 100.0f;
	}
}
