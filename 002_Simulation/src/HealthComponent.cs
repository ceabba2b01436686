using UnityEngine;

internal interface HealthComponent
{
    Transform T { get; }
}
