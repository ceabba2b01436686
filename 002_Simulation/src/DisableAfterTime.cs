/*
 * Deactivates its GameObject once life seconds have run out after it was enabled, and enabling it
 * again restarts the countdown.
 */
using UnityEngine;

sealed class DisableAfterTime : MonoBehaviour
{
    public float life;
    float _creationTime;

    void OnEnable()
    {
        _creationTime = life;
    }

    void Update()
    {
        _creationTime -= Time.deltaTime;
        if (
            _creationTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
