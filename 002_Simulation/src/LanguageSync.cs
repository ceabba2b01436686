/*
 * Keeps a manager's language in step with Localization.language: it applies it once after
 * injection, then again on every localize notification until the framework is destroyed.
 */
using Svelto.Context;

internal sealed class LanguageSync : IWaitForFrameworkDestruction, IInjectionListener
{
    public LanguageSync()
    {
    }

    public void OnDependenciesInjected()
    {
        this.ApplyLanguage();
        // Subscribing after the first call means the current language is applied even if no
        // notification ever fires.
        Localization.onLocalize = (Localization.OnLocalizeNotification)System.Delegate.Combine(Localization.onLocalize, new Localization.OnLocalizeNotification(this.ApplyLanguage));
    }

    public void OnFrameworkDestroyed()
    {
        // A new delegate for the same method and instance still matches the one added earlier, so
        // removal works.
        Localization.onLocalize = (Localization.OnLocalizeNotification)System.Delegate.Remove(Localization.onLocalize, new Localization.OnLocalizeNotification(this.ApplyLanguage));
    }

    private void ApplyLanguage()
    {
        Fabric.FabricManager.Instance.SetLanguageByName(Localization.language);
    }
}
