/*
 * Immutable pairing of a name with a FeatureToggle payload.
 */
using UnityEngine;



internal struct NamedValue
{
    public readonly FeatureToggle Payload;



    public readonly string Name;

    public NamedValue(string name, FeatureToggle payload)
    {
        Name = name;
        Payload = payload;
    }
}
