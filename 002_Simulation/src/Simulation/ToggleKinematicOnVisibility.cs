/*
 * Makes a rigidbody kinematic with gravity off while its centre of mass is off-screen or out of
 * range of the main camera, and restores physics when it returns. Update calls IsVisible each
 * frame and flips state only when the result disagrees with isPaused. IsVisible picks its viewport
 * margin and near-range threshold by the current state, and scales both margin and range limit by
 * the injected zoom factor. InitialiseKinematicOnVisibilitySettings supplies the distances, which
 * stay zero until it runs.
 */
using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
internal sealed class ToggleKinematicOnVisibility : MonoBehaviour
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
    
    public bool toggleRB
    {
        private get
        {
            return this._toggleRB;
        }
        set
        {
            this._toggleRB = value;
        }
    }
    
    [Inject]
    internal WeaponZoomController Zoom
    {
        private get
        {
            return this._zoom;
        }
        set
        {
            this._zoom = value;
        }
    }
    
    private void Awake()
    {
        this.toggleRB = true;
        this.isPaused = false;
        this._rb = base.GetComponent<Rigidbody>();
        this.mainCam = Camera.main;
        this.mainCamTransform = this.mainCam.transform;
    }
    
    private void Start()
    {
        if (this.toggleRB)
        {
            bool flag = this.IsVisible();
            this._rb.isKinematic = !flag;
            this._rb.useGravity = flag;
        }
    }
    
    public void InitialiseKinematicOnVisibilitySettings(KinematicOnVisibilitySettings a)
    {
        this._findViewportTolerance = a.findViewportTolerance;
        this._loseViewportTolerance = a.loseViewportTolerance;
        this._cameraLowerInactivityDistance = a.cameraLowerInactivityDistance;
        this._cameraUpperInactivityDistance = a.cameraUpperInactivityDistance;
        this._maxCameraActivityDistance = a.maxCameraActivityDistance;
        // Cached squared so it can be compared with sqrMagnitude without a square root.
        this._sqrMaxCameraActivityDistance = this._maxCameraActivityDistance * this._maxCameraActivityDistance;
    }
    
    private void Update()
    {
        if (this.mainCam == null)
        {
            return;
        }
        bool flag = this.IsVisible();
        // Equal values mean the state is stale: paused yet visible, or active yet out of view.
        if (this.isPaused == flag)
        {
            this.isPaused = !flag;
            // isPaused still flips when toggleRB is false; only the body is left untouched.
            if (this.toggleRB)
            {
                this._rb.isKinematic = !flag;
                this._rb.useGravity = flag;
            }
        }
    }
    
    private bool IsVisible()
    {
        float num = this.Zoom.GetZoomFactor();
        // A zero factor is treated as no zoom, so the margin and range limit are not collapsed to
        // nothing.
        if (num == 0f)
        {
            num = 1f;
        }
        Vector3 vector = this.mainCam.WorldToViewportPoint(this._rb.worldCenterOfMass);
        float num2;
        if (this.isPaused)
        {
            num2 = this._findViewportTolerance;
        }
        else
        {
            num2 = this._loseViewportTolerance;
        }
        num2 *= num;
        // Viewport x and y run from 0 to 1 across the screen, and a negative z means the point is
        // behind the camera.
        bool flag = vector.y >= -num2 && vector.y <= 1f + num2 && vector.x >= -num2 && vector.x <= 1f + num2 && vector.z >= 0f;
        float sqrMagnitude = (this._rb.worldCenterOfMass - this.mainCamTransform.position).sqrMagnitude;
        if (this.isPaused)
        {
            flag |= (sqrMagnitude <= this._cameraLowerInactivityDistance * this._cameraLowerInactivityDistance);
        }
        else
        {
            flag |= (sqrMagnitude <= this._cameraUpperInactivityDistance * this._cameraUpperInactivityDistance);
        }
        // Zoom scales the squared limit: a max distance of 100 with zoom 2 allows a squared
        // distance of 20000, about 141 units.
        return flag & sqrMagnitude <= this._sqrMaxCameraActivityDistance * num;
    }
    
    private float _findViewportTolerance = 0.2f;
    
    private float _loseViewportTolerance = 0.1f;
    
    private float _cameraLowerInactivityDistance;
    
    private float _cameraUpperInactivityDistance;
    
    private float _maxCameraActivityDistance;
    
    private float _sqrMaxCameraActivityDistance;
    
    private Rigidbody _rb;
    
    private Camera mainCam;
    
    private Transform mainCamTransform;
    
    private WeaponZoomController _zoom;
    
    private bool _isPaused;
    
    private bool _toggleRB;
}
}
