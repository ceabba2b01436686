// Stand-in for DOTween's per-frame updater component.
using UnityEngine;

namespace DG.Tweening
{
    public sealed class DOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
