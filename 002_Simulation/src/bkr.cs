using Svelto.Factories;
using Svelto.Ticker;
using UnityEngine;

internal sealed class bkr : AltimeterTracker
{
	internal void vzk(Rigidbody rigidbody, ITicker ticker, IGameObjectFactory gameObjectFactory, ReadyGate readyGate)
	{
		Initialize(rigidbody, 1f, ticker);
	}
}
