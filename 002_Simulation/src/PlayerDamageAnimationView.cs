using Svelto.IoC;
using UnityEngine;

internal sealed class PlayerDamageAnimationView : MonoBehaviour, IInjectionListener
{
    public UISlider healthBar;

    [Inject]
    internal DamageAnimationController Controller { private get; set; }

    private int _maxHealth;

    public void OnDependenciesInjected()
    {
        Controller.SetView(this);
    }

    public void InitHealth(int health, int maxHealth)
    {
        _maxHealth = maxHealth;
        UpdateBar(health);
    }

    public void UpdateBar(int health)
    {
        healthBar.value = _maxHealth > 0 ? (float)health / _maxHealth : 0f;
    }
}
