using UnityEngine;

internal sealed class DisableShieldProtoniumCoreSequence
{
    public void Subscribe(GameEventHub hub)
    {
        hub.AddTargetMovedListener(OnCoreDropped);
        hub.AddResetListener(OnCoreExpired);
    }

    public void Unsubscribe(GameEventHub hub)
    {
        hub.RemoveTargetMovedListener(OnCoreDropped);
        hub.RemoveResetListener(OnCoreExpired);
    }

    void OnCoreDropped(Vector3 position)
    {
        DisableShields();
    }

    void OnCoreExpired()
    {
        DisableShields();
    }

    static void DisableShields()
    {
        var controllers = ProtoniumCoreController.Controllers;

        for (int i = 0; i < controllers.Count; i++)
            controllers[i].DisableShield();
    }
}
