using UnityEngine;
using UnityEngine.Rendering;

namespace Simulation
{
internal sealed class ToggleOptimizationsOnVisibility : MonoBehaviour
{
    public bool isOptimized
    {
        get
        {
            return this._isOptimized;
        }
        private set
        {
            this._isOptimized = value;
        }
    }

    private void Awake()
    {
        this.isOptimized = false;
        this.mainCam = Camera.main;
        if (this.mainCam != null)
        {
            this.mainCamTransform = this.mainCam.transform;
        }
    }

    public void InitialiseOptimizationsOnVisibilitySettings(OptimizationsOnVisibilitySettings a)
    {
        this._maxCameraActivityDistance = a.maxCameraActivityDistance;
        this._sqrMaxCameraActivityDistance = this._maxCameraActivityDistance * this._maxCameraActivityDistance;
    }

    private void Update()
    {
        if (this.mainCam == null)
        {
            return;
        }
        bool flag = (base.transform.position - this.mainCamTransform.position).sqrMagnitude > this._sqrMaxCameraActivityDistance;
        if (this.isOptimized != flag)
        {
            this.isOptimized = flag;
            this.SetOptimizations(flag);
        }
    }

    private void SetOptimizations(bool optimized)
    {
        if (optimized)
        {
            this._renderers = base.GetComponentsInChildren<Renderer>(true);
            this._shadowModes = new ShadowCastingMode[this._renderers.Length];
            this._receiveShadows = new bool[this._renderers.Length];
            for (int i = 0; i < this._renderers.Length; i++)
            {
                this._shadowModes[i] = this._renderers[i].shadowCastingMode;
                this._receiveShadows[i] = this._renderers[i].receiveShadows;
                this._renderers[i].shadowCastingMode = ShadowCastingMode.Off;
                this._renderers[i].receiveShadows = false;
            }
        }
        else if (this._renderers != null)
        {
            for (int i = 0; i < this._renderers.Length; i++)
            {
                if (this._renderers[i] != null)
                {
                    this._renderers[i].shadowCastingMode = this._shadowModes[i];
                    this._renderers[i].receiveShadows = this._receiveShadows[i];
                }
            }
            this._renderers = null;
        }
    }

    private float _maxCameraActivityDistance;

    private float _sqrMaxCameraActivityDistance;

    private Camera mainCam;

    private Transform mainCamTransform;

    private bool _isOptimized;

    private Renderer[] _renderers;

    private ShadowCastingMode[] _shadowModes;

    private bool[] _receiveShadows;
}
}
