using Svelto.ECS;
using UnityEngine;

namespace Simulation.Hardware
{
	internal class MachinePowerImplementor : MonoBehaviour, IImplementor, ItemTimer
	{
		private float _power;
		private float _normalisedPower;
		private bool _regenEnabled = true;
		private bool _depleted;

		public float targetSpeed { get; set; }

		public float GetValue() { return _power; }
		public float GetPower() { return _power; }
		public float GetThreshold() { return _power; }
		public float GetHeat() { return _power; }
		public void SetHeat(float heat) { _power = heat; }
		public float GetPercent() { return _normalisedPower; }
		public float GetProgress() { return _normalisedPower; }
		public float GetNormalisedHeat() { return _normalisedPower; }
		public void SetNormalisedHeat(float heat) { _normalisedPower = heat; }
		public void MarkDepleted() { _depleted = true; }
		public void Reset() { _depleted = false; }
		public bool IsRegenEnabled() { return _regenEnabled && !_depleted; }
		public void SetRegenEnabled(bool enabled) { _regenEnabled = enabled; }
	}
}
