/*
 * Supplies two GameObjects and three display strings: a name, secondary text and footer text.
 */
using UnityEngine;

internal interface AnimationComponent2
{
    GameObject GetFirstObject();

    GameObject GetSecondObject();

    string GetName();

    string GetEnemyHasHitPlayerAudioEvent();

    string GetFooterText();
}
