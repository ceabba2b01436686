/*
 * Its only method, Start, is empty, so the component changes nothing at run time.
 */
using UnityEngine;

internal sealed class SetFogFromSceneFog : MonoBehaviour
{
    void Start()
    {        
    }
}
