using Svelto.ES.Legacy;

internal class SceneComponent : IComponent
{
	public virtual bool IsHost()
	{
		return true;
	}
}
