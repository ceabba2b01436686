// Stand-in for HOTween's per-frame updater component.
using UnityEngine;

namespace Holoville.HOTween
{
    public sealed class HOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            HOTween.Update(Time.deltaTime);
        }
    }
}
