using Svelto.Factories;
using Svelto.Ticker;
using UnityEngine;

internal sealed class bkr : RatioProvider
{
	protected override float Ratio()
	{
		return 1f;
	}

	internal void vzk(Rigidbody rigidbody, ITicker ticker, IGameObjectFactory gameObjectFactory, ReadyGate readyGate)
	{
		__n2bc95fc779c14bcf1ae0e4c3(rigidbody, ticker);
	}
}
