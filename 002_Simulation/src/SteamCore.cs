/*
 * Pumps Steamworks callbacks on every physics step while this object exists and shuts the Steam
 * API down when the object is destroyed.
 */
using Steamworks;
using UnityEngine;

/// Initializes Steam Client.
internal class SteamCore : MonoBehaviour
{
    #region Unity Methods

    private void OnDestroy()
    {
        // Shutdown steamworks on exit.
        SteamAPI.Shutdown();
    }

    private void FixedUpdate()
    {
        // Run through the steam callback queue.
        SteamAPI.RunCallbacks();
    }

    #endregion
}
