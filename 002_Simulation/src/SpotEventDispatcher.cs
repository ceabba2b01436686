using System;
using System.Runtime.CompilerServices;

internal sealed class SpotEventDispatcher
{
	private Action<int> onPlayerSpotted = delegate(int playerId)
	{
	};

	private Action<int> onPlayerUnspotted = delegate(int playerId)
	{
	};

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnPlayerSpotted(Action<int> listener)
	{
		this.onPlayerSpotted = (Action<int>)Delegate.Combine(this.onPlayerSpotted, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnPlayerSpotted(Action<int> listener)
	{
		this.onPlayerSpotted = (Action<int>)Delegate.Remove(this.onPlayerSpotted, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnPlayerUnspotted(Action<int> listener)
	{
		this.onPlayerUnspotted = (Action<int>)Delegate.Combine(this.onPlayerUnspotted, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnPlayerUnspotted(Action<int> listener)
	{
		this.onPlayerUnspotted = (Action<int>)Delegate.Remove(this.onPlayerUnspotted, listener);
	}

	public void PlayerSpotted(int playerId)
	{
		this.onPlayerSpotted(playerId);
	}

	public void PlayerUnspotted(int playerId)
	{
		this.onPlayerUnspotted(playerId);
	}
}
