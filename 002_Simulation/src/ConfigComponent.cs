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
    void __nb7a20b5ffc232c4bf0985b56(int p0) { SetCount(p0); }
    void __n9b6a9ff22c56a21f86dd32cf(int p0) { SetIndex(p0); }
    int __n854968a411cb4940356c113c() { return GetCount(); }
    int __n8802bd5a9ed8599428a996df() { return GetIndex(); }
}
