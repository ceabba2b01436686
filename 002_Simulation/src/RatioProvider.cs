using Svelto.Ticker;
using UnityEngine;

internal abstract class RatioProvider : AltimeterTracker
{
	protected abstract float Ratio();

	public void Setup(Rigidbody rigidbody, ITicker ticker)
	{
		Initialize(rigidbody, Ratio(), ticker);
	}
}
