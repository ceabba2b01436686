using UnityEngine;

namespace Simulation
{
internal sealed class ToggleScriptsOnVisibility : MonoBehaviour
{
    public bool isPaused
    {
        get
        {
            return this._isPaused;
        }
        private set
        {
            this._isPaused = value;
        }
    }

    private void Awake()
    {
        this.isPaused = false;
        this.mainCam = Camera.main;
        if (this.mainCam != null)
        {
            this.mainCamTransform = this.mainCam.transform;
        }
    }

    public void InitialiseScriptsOnVisibilitySettings(ScriptsOnVisibilitySettings a)
    {
        this._findViewportTolerance = a.findViewportTolerance;
        this._loseViewportTolerance = a.loseViewportTolerance;
        this._cameraLowerInactivityDistance = a.cameraLowerInactivityDistance;
        this._cameraUpperInactivityDistance = a.cameraUpperInactivityDistance;
        this._maxCameraActivityDistance = a.maxCameraActivityDistance;
        this._sqrMaxCameraActivityDistance = this._maxCameraActivityDistance * this._maxCameraActivityDistance;
    }

    private void Update()
    {
        if (this.mainCam == null)
        {
            return;
        }
        bool flag = this.IsVisible();
        if (this.isPaused == flag)
        {
            this.isPaused = !flag;
            this.SetScriptsEnabled(flag);
        }
    }

    private void SetScriptsEnabled(bool enabled)
    {
        MonoBehaviour[] scripts = base.GetComponentsInChildren<MonoBehaviour>(true);
        for (int i = 0; i < scripts.Length; i++)
        {
            MonoBehaviour script = scripts[i];
            if (script != this && !(script is ToggleOptimizationsOnVisibility))
            {
                script.enabled = enabled;
            }
        }
    }

    private bool IsVisible()
    {
        Vector3 position = base.transform.position;
        Vector3 vector = this.mainCam.WorldToViewportPoint(position);
        float num = this.isPaused ? this._findViewportTolerance : this._loseViewportTolerance;
        bool flag = vector.y >= -num && vector.y <= 1f + num && vector.x >= -num && vector.x <= 1f + num && vector.z >= 0f;
        float sqrMagnitude = (position - this.mainCamTransform.position).sqrMagnitude;
        if (this.isPaused)
        {
            flag |= (sqrMagnitude <= this._cameraLowerInactivityDistance * this._cameraLowerInactivityDistance);
        }
        else
        {
            flag |= (sqrMagnitude <= this._cameraUpperInactivityDistance * this._cameraUpperInactivityDistance);
        }
        return flag & sqrMagnitude <= this._sqrMaxCameraActivityDistance;
    }

    private float _findViewportTolerance = 0.2f;

    private float _loseViewportTolerance = 0.1f;

    private float _cameraLowerInactivityDistance;

    private float _cameraUpperInactivityDistance;

    private float _maxCameraActivityDistance;

    private float _sqrMaxCameraActivityDistance;

    private Camera mainCam;

    private Transform mainCamTransform;

    private bool _isPaused;
}
}
