/*
 * Reports a float minimum and maximum together with an integer count.
 */
using UnityEngine;

internal interface IStatRange
{
    float GetMinValue();
    int GetCount();
    float GetMaxValue();
}
