using UnityEngine;

internal sealed class ElectroplateCube : MonoBehaviour
{
}
