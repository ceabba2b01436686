/*
 * Same stretch-to-target and face-camera logic as the repair beam, without any texture scrolling
 * or tiling. StartBeam activates the object and sets its z scale to range times beamScaleFactor.
 * UpdateBeam then sets the same scale, stores the hit point and turns the beam toward the camera.
 * StopBeam hides it again.
 */
namespace Simulation {
	using UnityEngine;

	class NanoBeamLaserGfx : MonoBehaviour {
		public Transform beam;

		public float beamScaleFactor = 2.5f;

		Vector3 _hitPosition;

		Transform _cameraTransform;
		bool _isActive;

		float maxRange;

		public bool IsActive {
			get {
				return this._isActive;
			}
		}

		public float MaxRange {
			get {
				return this.maxRange;
			}
			set {
				this.maxRange = value;
			}
		}

		void Awake() {
			this._cameraTransform = Camera.main.transform;
		}

		public void StartBeam(float range) {
			this.gameObject.SetActive(true);
			this._isActive = true;

			var transform = this.transform;
			var scale = transform.localScale;
			var zScale = range * this.beamScaleFactor;

			scale.z = zScale;

			transform.localScale = scale;
		}

		public void StopBeam() {
			this._isActive = false;

			this.gameObject.SetActive(false);
		}

		/// <summary>
		/// Call every frame while active, because this is the only call that turns the beam toward
		/// its hit point and the camera.
		/// </summary>
		public void UpdateBeam(Vector3 hitPos, float range) {
			var transform = this.transform;

			this._hitPosition = hitPos;

			var zScale = range * this.beamScaleFactor;

			var scale = transform.localScale;
			scale.z = zScale;

			transform.localScale = scale;

			this.UpdateFaceCamera();
		}

		void UpdateFaceCamera() {
			var directionToCamera = this._cameraTransform.position - this.beam.position;
			this.beam.LookAt(this._hitPosition, directionToCamera);
		}

		void OnDisable() {
		}
	}
}
