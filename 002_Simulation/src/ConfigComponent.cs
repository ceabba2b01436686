using UnityEngine;

/// <summary>
/// Get and set pairs for an integer count and an integer index.
/// </summary>
interface ConfigComponent
{
    int GetCount();
    void SetCount(int p0);
    int GetIndex();
    void SetIndex(int p0);
}
