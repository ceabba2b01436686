using UnityEngine;

internal sealed class DisableShieldProtoniumCoreSequence
{
    public void Subscribe(GameEventHub hub)
    {
        hub.AddTargetMovedListener(OnCoreDropped);
        hub.AddResetListener(DisableShields);
    }

    public void Unsubscribe(GameEventHub hub)
    {
        hub.RemoveTargetMovedListener(OnCoreDropped);
        hub.RemoveResetListener(DisableShields);
    }

    void OnCoreDropped(Vector3 position)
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
