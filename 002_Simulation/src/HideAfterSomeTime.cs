/*
 * Deactivates its GameObject once it has been active for timeInSeconds.
 */
using UnityEngine;

public class HideAfterSomeTime : MonoBehaviour
{
    [SerializeField]
    private float timeInSeconds;
    private float _timer;
    void Update()
    {
        _timer += Time.deltaTime;
        if (_timer >= timeInSeconds)
        {
            // Reset so that a reactivated object waits the full time again.
            _timer = 0;
            gameObject.SetActive(false);
        }
    }
}
