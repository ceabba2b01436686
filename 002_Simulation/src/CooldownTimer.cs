using System.Collections.Generic;
using Svelto.ES.Legacy;
using UnityEngine;

internal interface CooldownTimer : IComponent
{
    float GetElapsedTime();

    float GetHideDelay();

    void SetElapsedTime(float value);

    float GetFadeDuration();

    Dictionary<GameObject, float> GetExpiryTimers();

    Dictionary<GameObject, float> GetFadeTimers();

    void AddFadeTimer(GameObject target, float time);

    Dictionary<GameObject, float> GetHighlightTimers();

    void AddHighlightTimer(GameObject target, float time);

    void RemoveHighlightTimer(GameObject target);

    int GetCurrentStackCount();

    void SetCurrentStackCount(int value);

    int GetMaxStackCount();

    Dictionary<GameObject, int> GetStackCounts();

    void RemoveStackCount(GameObject target);

    void AddExpiryTimer(GameObject target, float time);

    void RemoveExpiryTimer(GameObject target);

    void AddStackCount(GameObject target, int count);
}
