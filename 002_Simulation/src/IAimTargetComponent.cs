using UnityEngine;

internal interface IAimTargetComponent
{
    void __n832ce73e4b1435b1991c580d(bool hasTarget);
    void __n9003b59f2519911081197a21(Vector3 targetPoint);
}
