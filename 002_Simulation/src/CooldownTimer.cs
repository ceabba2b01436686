using System.Collections.Generic;
using Svelto.ES.Legacy;
using UnityEngine;

internal interface CooldownTimer : IComponent
{
    float GetRemainingTime();

    float GetDuration();

    float __n836890efac679e1de201a889();

    float GetDelay();

    void SetDelay(float value);

    float GetPoolingTime();

    Dictionary<GameObject, float> GetCreatedPools();

    Dictionary<GameObject, float> GetCreatedPools2();

    void AddPoolObjectTimer(GameObject target, float time);

    int GetCurrentStackCount();

    void SetCurrentStackCount(int value);

    int GetMaxStackCount();

    Dictionary<GameObject, int> GetStackCounts();

    void RemoveFadeTimer(GameObject target);

    void RemoveStackCount(GameObject target);

    void AddExpiryTimer(GameObject target, float time);

    void RemoveExpiryTimer(GameObject target);

    void AddStackCount(GameObject target, int count);
}
