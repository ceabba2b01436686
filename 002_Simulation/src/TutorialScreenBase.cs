using Svelto.IoC;
using UnityEngine;

internal abstract class TutorialScreenBase : MonoBehaviour, IInjectionListener
{
    [Inject]
    internal ITutorialStatus TutorialStatus { private get; set; }

    void IInjectionListener.OnDependenciesInjected()
    {
        TutorialController controller = TutorialStatus as TutorialController;
        if (controller != null)
        {
            controller.OnScreenShown(this);
        }
    }

    public bool IsActive()
    {
        return gameObject.activeSelf;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void HideScreen()
    {
        gameObject.SetActive(false);
    }
}
