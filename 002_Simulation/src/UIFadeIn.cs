/*
 * Acts as a world-switch listener that sets every direct child active or inactive, according to
 * the fadeIn flag.
 */
#region

using Svelto.ES.Legacy;
using UnityEngine;

#endregion

internal sealed class UIFadeIn : MonoBehaviour, IComponent, IWorldSwitchListener
{
    /// <summary>
    /// This single flag decides the outcome, so the same component either reveals or hides all its
    /// children.
    /// </summary>
    public bool fadeIn;

    private Transform T;

    public bool FadeIn
    {
        get { return fadeIn; }
    }

    /// <summary>
    /// Priority and Duration are both fixed at zero.
    /// </summary>
    public int Priority
    {
        get { return 0; }
    }

    public float Duration
    {
        get { return 0; }
    }

    /// <summary>
    /// The transform is cached here, so Execute must not run before Awake.
    /// </summary>
    private void Awake()
    {
        T = transform;
    }

    public void Execute(WorldSwitchMode worldSwitchMode)
    {
        // Only direct children are toggled; deeper descendants follow their parent's active state.
        for (int i = 0; i < T.childCount; i++)
        {
            T.GetChild(i).gameObject.SetActive(fadeIn);
        }
    }
}
