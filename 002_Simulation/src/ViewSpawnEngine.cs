using System;
using Svelto.ES.Legacy;
using Svelto.Factories;

internal sealed class ViewSpawnEngine : IEngine
{
	IGameObjectFactory _gameObjectFactory;

	public void SetGameObjectFactory(IGameObjectFactory gameObjectFactory)
	{
		_gameObjectFactory = gameObjectFactory;
	}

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
