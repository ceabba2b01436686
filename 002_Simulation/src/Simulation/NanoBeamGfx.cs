/*
 * Drives a repair beam's look from outside calls: StartBeam shows it and stretches it along local
 * z, and UpdateBeam also aims it at a hit point. Each frame, Update scrolls the texture along the
 * beam. UpdateScale keeps the texture tiling in step with the length, so the pattern repeats
 * instead of smearing as the beam grows.
 */
namespace Simulation {
	using UnityEngine;

	class NanoBeamGfx : MonoBehaviour {
		public Transform beam;

		public float beamPeriod = 3.0f;
		public float beamScaleFactor = 2.5f;

		float _beamTimer;

		Material _beamMaterial;

		Vector3 _hitPosition;

		Transform _cameraTransform;

		/// <summary>
		/// Vertical tiling read from the material in Awake, taken as the tiling for one unit of z
		/// scale.
		/// </summary>
		float _initialBeamTexScale;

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
			this._beamMaterial = this.beam.GetComponentInChildren<MeshRenderer>().materials[0];
			this._initialBeamTexScale = this._beamMaterial.mainTextureScale.y;
		}

		public void StartBeam(float range) {
			this._beamTimer = 0;

			this.gameObject.SetActive(true);
			this._isActive = true;

			var transform = this.transform;
			var scale = transform.localScale;
			// For example, a range of 4 with factor 2.5 gives a z scale of 10.
			var zScale = range * this.beamScaleFactor;

			scale.z = zScale;

			transform.localScale = scale;

			// StartBeam does not aim the beam; only UpdateBeam sets the hit point and turns it
			// toward the camera.
			this.UpdateScale();
		}

		public void StopBeam() {
			this._isActive = false;

			this.gameObject.SetActive(false);
		}

		public void UpdateBeam(Vector3 hitPos, float range) {
			var transform = this.transform;

			this._hitPosition = hitPos;

			var zScale = range * this.beamScaleFactor;

			var scale = transform.localScale;
			scale.z = zScale;

			transform.localScale = scale;

			this.UpdateScale();
			this.UpdateFaceCamera();
		}

		void Update() {
			this._beamTimer += Time.deltaTime;

			var period = Mathf.Abs(this.beamPeriod);

			// Wraps the timer into one period, so with a period of 3 a timer of 3.1 becomes 0.1.
			if ( this._beamTimer > period ) {
				this._beamTimer -= period;
			}

			this.UpdateBeamTexture();
		}

		void UpdateBeamTexture() {
			// Timer over period gives the scroll fraction, for example 0.1 / 3 ≈ 0.033.
			var t = this._beamTimer / this.beamPeriod;

			// the texture is scrolled only vertically
			this._beamMaterial.mainTextureOffset = new Vector2(0, t);
		}

		void UpdateFaceCamera() {
			var directionToCamera = this._cameraTransform.position - this.beam.position;
			// Forward points at the hit position and the up hint points toward the camera, so the
			// flat beam turns its face to the viewer.
			this.beam.LookAt(this._hitPosition, directionToCamera);
		}

		void UpdateScale() {
			var range = this.transform.localScale.z;

			var texScale = this._beamMaterial.mainTextureScale;

			// With a z scale of 10 and an initial tiling of 1, the texture repeats 10 times along
			// the beam.
			texScale.y = range * this._initialBeamTexScale;
			this._beamMaterial.mainTextureScale = texScale;
			this._beamMaterial.SetTextureScale(ObfuscatedStrings.GetString(1517140548), texScale);
			this._beamMaterial.SetTextureScale(ObfuscatedStrings.GetString(1517140528), texScale);
		}

		void OnDisable() {
		}
	}
}
