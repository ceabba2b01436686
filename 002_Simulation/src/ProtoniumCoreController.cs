using System.Collections.Generic;
using UnityEngine;

internal sealed class ProtoniumCoreController : MonoBehaviour, Svelto.ES.Legacy.IComponent
{
    public GameObject core;
    public GameObject shield;

    static readonly List<ProtoniumCoreController> _controllers = new List<ProtoniumCoreController>();

    public static List<ProtoniumCoreController> Controllers
    {
        get { return _controllers; }
    }

    void Awake()
    {
        _controllers.Add(this);
    }

    void OnDestroy()
    {
        _controllers.Remove(this);
    }

    public void PlaceCoreOnGround(Vector3 position)
    {
        core.transform.SetParent(transform, true);
        core.transform.position = position;
        core.SetActive(true);
    }

    public void AttachCoreToPlayer(Rigidbody playerRigidbody)
    {
        if (playerRigidbody == null)
            return;

        core.transform.SetParent(playerRigidbody.transform, false);
        core.transform.localPosition = Vector3.zero;
        core.SetActive(true);

        if (shield != null)
            shield.SetActive(true);
    }

    public void DespawnCore()
    {
        core.transform.SetParent(transform, false);
        core.SetActive(false);
    }

    public void DisableShield()
    {
        if (shield != null)
            shield.SetActive(false);
    }
}
