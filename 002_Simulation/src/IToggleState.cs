using UnityEngine;

/// <summary>
/// Get and set pair for a single boolean enabled flag.
/// </summary>
interface IToggleState
{
    bool GetEnabled();
    void SetEnabled(bool p0);
}
