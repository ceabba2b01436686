/// <summary>
/// Receives the built machine's bounds size and centre from CubeGridBuilder.BuildGrid, alongside
/// the target and origin transforms.
/// </summary>
internal sealed class TargetPlacement
{
	public TargetPlacement()
	{
	}

	public UnityEngine.Transform TargetTransform;

	public UnityEngine.Transform OriginTransform;

	public UnityEngine.Vector3 BoundsSize;

	public UnityEngine.Vector3 BoundsCenter;
}
