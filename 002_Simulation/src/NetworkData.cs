using UnityEngine;

internal interface NetworkData
{
    Vector3 __n3280713ae299778680c5a334();
    Vector3 __n3a665a72f01b2e58fedcd692();
}
