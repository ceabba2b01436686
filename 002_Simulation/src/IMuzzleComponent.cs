using UnityEngine;

internal interface IMuzzleComponent
{
    Transform[] GetMuzzles();
    int GetActiveIndex();
}
