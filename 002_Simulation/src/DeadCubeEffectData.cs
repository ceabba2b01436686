using UnityEngine;

internal sealed class DeadCubeEffectData : MonoBehaviour
{
    public GameObject deadCubePrefabPlayer;
    public GameObject protoniumDestroy;
    public GameObject protoniumDestroy_E;
    public GameObject protoniumDestroy_N;
    public GameObject debrisPrefabPlayer;
}
