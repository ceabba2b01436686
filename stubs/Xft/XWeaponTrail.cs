// Stand-in for Xft's XWeaponTrail.
using UnityEngine;

namespace Xft
{
    public class XWeaponTrail : MonoBehaviour
    {
        public bool IsActive { get; private set; }

        public float FadeTime { get; private set; }

        public void Activate()
        {
            IsActive = true;
            FadeTime = 0f;
        }

        public void Deactivate()
        {
            IsActive = false;
            FadeTime = 0f;
        }

        public void StopSmoothly(float fadeTime)
        {
            IsActive = false;
            FadeTime = fadeTime;
        }
    }
}
