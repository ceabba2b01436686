using System;
using System.Collections;
using UnityEngine;

internal sealed class SupernovaEffectSpawner
{
    public float effectDuration = 3f;

    int _lastTeamId = -1;

    public void SpawnSupernovaEffect(int teamId, Action onEffectFinished)
    {
        _lastTeamId = teamId;
        TaskRunner.Instance.Run(PlayEffect(onEffectFinished));
    }

    IEnumerator PlayEffect(Action onEffectFinished)
    {
        yield return new WaitForSeconds(effectDuration);
        if (onEffectFinished != null)
            onEffectFinished();
    }
}
