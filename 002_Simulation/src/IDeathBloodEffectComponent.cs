using UnityEngine;

internal interface IDeathBloodEffectComponent
{
    GameObject __n31df4a3b487494439f19a15e();
    GameObject __n094b9b1a56a1447f1e5703db();
}
