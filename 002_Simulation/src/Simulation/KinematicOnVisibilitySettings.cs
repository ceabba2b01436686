/*
 * Serializable viewport tolerances and camera distances that Unity can edit in the inspector; the
 * code shown only declares their defaults.
 */
using System;
using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation
{
	[Serializable]
	sealed class KinematicOnVisibilitySettings
	{
		public float findViewportTolerance        = 0.2f;
		public float loseViewportTolerance        = 0.1f;
		public float cameraLowerInactivityDistance = 200f;
		public float cameraUpperInactivityDistance = 300f;
		public float maxCameraActivityDistance     = 500f;
	}
}
