/*
 * Single getter that returns a float weight.
 */
using UnityEngine;

interface IValueProvider
{
    float GetWeight();
}
