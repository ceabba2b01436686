using System.Collections.Generic;
using Svelto.ES.Legacy;
using UnityEngine;

internal interface CooldownTimer : IComponent
{
    float GetElapsedTime();

    float GetHideDelay();

    void SetElapsedTime(float value);

    float GetFadeDuration();

    Dictionary<GameObject, float> GetCreatedPools();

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

    void AddObject(GameObject target, float time) { GetCreatedPools()[target] = time; }

    void RemoveObject(GameObject target) { GetCreatedPools().Remove(target); }

    void SetPingOwner(GameObject ping, int ownerId) { GetStackCounts()[ping] = ownerId; }
}
