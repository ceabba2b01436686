using System;
using Robocraft.GUI;

internal sealed class cyt : IGenericComponentDataContainer
{
	internal enum cyv
	{
		Accept,
		Decline
	}

	internal struct cyu
	{
		public string agnq;

		public string agnr;

		public cyv agns;

		public cyu(string inviterName, string clanName, cyv action)
		{
			agnq = inviterName;
			agnr = clanName;
			agns = action;
		}
	}

	private cyu _data;

	public cyt(cyu data)
	{
		_data = data;
	}

	public void PackData<T>(T data)
	{
		if (typeof(T) == typeof(cyu))
		{
			_data = (cyu)(object)data;
		}
	}

	public T UnpackData<T>()
	{
		if (typeof(T) == typeof(cyu))
		{
			return (T)(object)_data;
		}
		throw new InvalidOperationException(typeof(T).Name);
	}
}
