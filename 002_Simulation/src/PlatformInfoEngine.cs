using System;
using Svelto.ES.Legacy;

internal sealed class PlatformInfoEngine : IEngine
{
	private readonly PlatformInfo _platformInfo;

	public PlatformInfoEngine(PlatformInfo platformInfo)
	{
		_platformInfo = platformInfo;
	}

	public Type[] AcceptedComponents()
	{
		return new Type[] { typeof(IWorldSwitchListener) };
	}

	public void Add(IComponent component)
	{
		_platformInfo.AddWorldSwitchListener((IWorldSwitchListener)component);
	}

	public void Remove(IComponent component)
	{
		_platformInfo.RemoveWorldSwitchListener((IWorldSwitchListener)component);
	}
}
