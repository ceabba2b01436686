/// <summary>
/// A Unity context bound to GameCompositionRoot3, adding nothing to the base constructor.
/// </summary>
internal sealed class EditorContext : UnityContext<GameCompositionRoot3>
{
	public EditorContext() : base() { }
}
