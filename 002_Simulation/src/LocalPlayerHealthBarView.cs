using Svelto.IoC;
using UnityEngine;

internal sealed class LocalPlayerHealthBarView : MonoBehaviour, IInjectionListener
{
    public UISlider healthBar;

    [Inject]
    internal LocalPlayerHealthBarController Controller { private get; set; }

    public void OnDependenciesInjected()
    {
        Controller.SetView(this);
    }

    public void UpdateHealth(float health)
    {
        healthBar.value = health;
    }

    public void InitializeHealth()
    {
        healthBar.value = 1f;
    }

    void OnDestroy()
    {
        if (Controller != null)
            Controller.ClearView(this);
    }
}
