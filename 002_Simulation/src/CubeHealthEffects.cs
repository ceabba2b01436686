/// <summary>
/// Empty MonoBehaviour that adds no fields or behaviour to its base class.
/// </summary>
internal sealed class CubeHealthEffects : UnityEngine.MonoBehaviour
{
}
