using System;
using Svelto.ES.Legacy;

internal sealed class SharedEngine : IEngine, Svelto.ECS.IEngine
{
	public Type[] AcceptedComponents()
	{
		return new Type[0];
	}

	public void Add(IComponent component)
	{
	}

	public void Remove(IComponent component)
	{
	}
}
