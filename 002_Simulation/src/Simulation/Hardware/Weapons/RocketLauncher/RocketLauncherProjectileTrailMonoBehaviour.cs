/*
 * Holds smoke-trail settings for a rocket projectile and exposes them through ITrailEmitter. It
 * stores the trail renderer and effect object from the inspector, a float handled as the trail
 * width, a fixed maximum trail time and an active flag. It also stores a frame counter that
 * callers read and write.
 */
using UnityEngine;

namespace Simulation.Hardware.Weapons.RocketLauncher
{
    sealed class RocketLauncherProjectileTrailMonoBehaviour : MonoBehaviour, ITrailEmitter
    {
        public TrailRenderer trailRenderer;
        public GameObject projectile;

        /// <summary>
        /// Nothing sets this in the inspector, so the width stays 0 until SetTrailWidth is called.
        /// </summary>
        private float _intervalTime;
        public float maxTrailTime = 3.5f;

        /// <summary>
        /// This flag is read and written only through IsTrailActive and SetTrailActive, and starts
        /// false.
        /// </summary>
        private bool fullTrailLength;
        #region ITrailEmitter

        private int _frameCount;

        GameObject ITrailEmitter.GetEffectObject() { return projectile; }

        TrailRenderer ITrailEmitter.GetTrailRenderer() { return trailRenderer; }

        float ITrailEmitter.GetTrailWidth() { return _intervalTime; }

        void ITrailEmitter.SetTrailWidth(float value) { _intervalTime = value; }

        float ITrailEmitter.GetTrailTime() { return maxTrailTime; }

        bool ITrailEmitter.IsTrailActive() { return fullTrailLength; }

        void ITrailEmitter.SetTrailActive(bool value) { fullTrailLength = value; }

        /// <summary>
        /// The counter is a plain stored value; no code here increments it.
        /// </summary>
        public int frameCount { get { return _frameCount; } set { _frameCount = value; } }
        #endregion
    }
}
